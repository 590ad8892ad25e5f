/// <summary>
/// How the player is known to the server: a Facebook login, or the device alone (offline; Socket calls the
/// same mode Standalone).
/// </summary>
public enum IdentifierType {
	Facebook,
	DeviceToken,
	Standalone = DeviceToken
}
