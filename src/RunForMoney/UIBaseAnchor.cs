/*
 * Brings the framework's anchor base class into this namespace for local strategies to subclass,
 * and adds nothing to it.
 */
using UnityEngine;

namespace RunForMoney
{
    public abstract class UIBaseAnchor : SyreVik.Framework.UI.UIBaseAnchor
    {
    }
}
