/*
 * Chat message kinds with fixed numbers, grouped into basic values, guild values from 10 and
 * notice at 100.
 */
using UnityEngine;

public static class ChatType
{
	public enum Type {
		None				= 0,			
		Normal			= 1,			
		Whisper			= 2,			
		Info				= 3,
		EquipItem		= 4,
		//-------------
		Guild				= 10,
		OldGuildChat	= 11,
		//-------------
		Notice		= 100,
	}
}
