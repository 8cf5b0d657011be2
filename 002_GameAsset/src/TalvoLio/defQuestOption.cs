/*
 * Holds one shared quest constant: MaxItem, fixed at 3.
 */
using UnityEngine;

namespace TalvoLio
{
	public static class defQuestOption
	{
		public const int MaxItem = 3;
	}
}
