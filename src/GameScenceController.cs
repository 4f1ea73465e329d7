/*
 * Groups the in-game screen's labels, level counter object and two knife handle transforms as
 * inspector fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScenceController : MonoBehaviour {
    public GameObject CountLevel;
    public Text TextCountKnife;
    public Text TextCurrentStage;
    public Text TextCoin;
    public Transform LeftHandleKnife;
    public Transform RightHandleKnife;
    public Text TextMechanic;
    public Text TextTypeObs;
    public Text TextKnife;
}
