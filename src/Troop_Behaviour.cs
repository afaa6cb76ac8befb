using UnityEngine;

public class Troop_Behaviour : MonoBehaviour
{
}
