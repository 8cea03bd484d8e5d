/*
 * A Unity UI Button subclass that adds nothing, so it behaves as Button.
 */
using UnityEngine.UI;

namespace Zaltanix.IdleMarket.UI.Buttons
{
    public class MarketButton : Button
    {
    }
}
