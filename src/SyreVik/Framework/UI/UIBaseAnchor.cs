/*
 * Contract for anchor factories: turn an anchor name and a camera into a Transform that panels are
 * parented to.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public abstract class UIBaseAnchor
    {
        public abstract Transform CreateAnchor(string anchorName, Camera targetCamera);
    }
}
