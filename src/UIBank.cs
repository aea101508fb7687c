/*
 * On becoming visible, shows a gold offer that grows 1.6-fold per stage.
 */
using UnityEngine;

public class UIBank : MonoBehaviour
{
    public TMPro.TextMeshPro txtGoldChange;

    void OnBecameVisible()
    {
        txtGoldChange.text = "Get <#ffff00ff>" + Util.DoubleConvert(2.96 * Util.K * System.Math.Pow(1.6, GameVariables.Stage - 1), 2) + "</color> Gold";
    }
}
