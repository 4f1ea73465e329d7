/*
 * Holds the text label that the free-gift popup writes coin amounts into.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClampCoinController : MonoBehaviour {
    public Text TextCoin;
}
