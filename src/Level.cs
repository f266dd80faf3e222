using UnityEngine;

/// <summary>
/// One level of the game: what its checkpoint costs, how many gems it holds and its dog house pad,
/// if it has one.
/// </summary>
public class Level : MonoBehaviour {
    public int cost;
    public int gems;
    public DogHousePad dogHousePad;
}
