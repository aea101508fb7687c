using UnityEngine;

/// <summary>
/// The number a button stands for (a tab, a skill, a robot, a payout); its handler reads it from
/// the pressed item's object.
/// </summary>
public class Index : MonoBehaviour
{
    public int index;
}
