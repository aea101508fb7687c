/*
 * Raises the static MarketOpened event, with null sender and arguments, when it has subscribers.
 */
using System;
using UnityEngine;

public static class MicrosoftBridge
{
    public static event EventHandler MarketOpened;

    public static void OpenMarket() {
        if (MarketOpened != null) {
            MarketOpened(null, null);
        }
    }
}
