using UnityEngine;

/// <summary>The tutorial panel and its scripted board.</summary>
public partial class MainScene {

	void BuildTutorial() {
		GameObject tutorial = Panel("tutorialPanel", typeof(TutorialController));
	}
}
