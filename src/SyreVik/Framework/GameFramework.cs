/*
 * Declares an empty abstract MonoBehaviour base class with no members of its own.
 */
using UnityEngine;
using SyreVik.Framework;
using SyreVik.Util;

namespace SyreVik.Framework
{
    public abstract class GameFramework : MonoBehaviour
    {
    }
}
