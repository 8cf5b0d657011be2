/*
 * Declares UI_Notice, a MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using PacketModel;
using TalvoLio;

public class UI_Notice : MonoBehaviour
{
}
