/// <summary>
/// Layers of what a tap in the house can pick (Cha_Control_House's ray cast through pickLayer):
/// build spots that start an action, house objects (Obj_Inhouse), the plus buttons over builds,
/// and the knights' bodies.
/// </summary>
public enum eLayerType
{
	ALL_ACTIVE_OBJ = 9,
	INHOUSE = 10,
	PLUS_BUTTON = 11,
	BODY = 19,
}
