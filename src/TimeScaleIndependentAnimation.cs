using UnityEngine;

public class TimeScaleIndependentAnimation : TimeScaleIndependentUpdate {

	// Set this to true to play an animation when the game starts
	public bool playOnStart;

	// The name of this animation state to play when the game starts
	public string playOnStartStateName;

	// Use this for initialization
	void Start () {
		if (playOnStart) {
			Play (playOnStartStateName);
		}
	}

	private AnimationState currentState;
	private System.Action currentCompletionHandler;
	private float elapsedTime;
	private bool playing;

	/// <summary>
	/// Drives the state by setting normalizedTime from real elapsed time, so the animation plays at
	/// normal speed whatever timeScale is.
	/// </summary>
	protected override void Update () {
		// base.Update calculates the new frame's deltaTime, so run it first
		base.Update ();

		if (playing && currentState != null) {
			// Add real world delta time to the elapsed time.
			elapsedTime += deltaTime;
			// Set the animation to the correct part of the animation sequence.
			currentState.normalizedTime = elapsedTime / currentState.length;
			// Check for the end of the normal forward animation
			if (elapsedTime >= currentState.length) {
				currentState.normalizedTime = 1;
				playing = false;
				// Loop if neccessary
				if (currentState.wrapMode == WrapMode.Loop) {
					// Restarting through Play clears the completion handler, so looped states
					// never call it, and overshoot is dropped.
					Play (currentState.name);
				}
				// Call the completion handler otherwise
				else if (currentCompletionHandler != null) {
					currentCompletionHandler ();
				}
			}
		}
	}

	// This overload of Play accepts a completetion handler as the second argument 
	public void Play (string stateName, System.Action completionHandler = null) {
		elapsedTime = 0;
		currentState = animation [stateName];
		// Stops every state on the component before taking over this one.
		animation.Stop ();
		animation.clip = currentState.clip;
		currentState.normalizedTime = 0;
		currentState.enabled = true;
		currentState.weight = 1;
		currentCompletionHandler = completionHandler;
		playing = true;
	}
}
