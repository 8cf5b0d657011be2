/*
 * Reference screen dimensions, 800 wide by 1280 tall, a portrait ratio.
 */
using UnityEngine;

public static class SCREEN
{
	public const int WIDTH = 800;
	public const int HEIGHT = 1280;
}
