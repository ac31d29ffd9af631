using UnityEngine;

namespace SyreVik.CrossPromotion
{
	/// <summary>
	/// Sits on a loaded ad's object and tells which ad it is.
	/// </summary>
	public class AdItem : MonoBehaviour
	{
		public AdData Data;
	}
}
