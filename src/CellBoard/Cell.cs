/*
 * A cell's object on the board; pivot is the point its effects start from.
 */
using UnityEngine;

namespace Belsavel.CellBoard
{
	public class Cell : MonoBehaviour
	{
		public Transform pivot;
	}
}
