// Stand-in for the Game Center plug-in, which these machines lack: Initialize is printed.
using UnityEngine;

public class GameCenterSingleton {
    public static readonly GameCenterSingleton Instance = new GameCenterSingleton();

    public void Initialize() {
        Player.Print("GameCenterSingleton.Initialize()");
    }
}
