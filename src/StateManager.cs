using System.Collections.Generic;

/// <summary>
/// A stack of game states; GameManager updates the top one each frame.
/// </summary>
public class StateManager {
	Stack<GameState> states = new Stack<GameState>();

	public void SetState (GameState state) {
		states.Clear ();
		states.Push (state);
	}

	public void PushState (GameState state) {
		states.Push (state);
	}

	public void PopState () {
		states.Pop ();
	}

	public GameState GetCurrentState () {
		return states.Peek ();
	}
}

public class GameState {
	public virtual void Update () {
	}
}

public class Initial : GameState {
}

public class ActionPhase : GameState {
}

public class Loading : GameState {
}

[System.Serializable]
public struct GameStates {
	public GameState initial;
	public GameState actionPhase;
	public GameState loading;
}
