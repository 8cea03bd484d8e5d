/*
 * Component holding a Visuals value, drawn as an Odin Inspector table.
 */
using CarSystem;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Zaltanix.IdleMarket.Cars
{
    public class CustomCarVisuals : MonoBehaviour
    {
        [TableList] public Visuals CarVisuals;
    }
}
