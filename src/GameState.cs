/// <summary>
/// Where GameManager's roll timer stands.
/// </summary>
public enum GameState { Preparing, WaitingToRoll, BallRolling, RollFinished }
