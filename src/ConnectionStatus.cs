/// <summary>
/// The result handed to every Socket reply handler. Socket and SocketConnection send Success; the
/// handlers test the same value as Completed (ServerRequest) or SUCCESS (FreePowerUpController).
/// </summary>
public enum ConnectionStatus {
	Success,
	Completed = Success,
	SUCCESS = Success,
	Error,
	Failed,
	Cancel
}
