/// <summary>
/// Motions Cha_Control_House asks for by number (RndMotionReady): the index of the motion in
/// RndMotionTarget's list.
/// </summary>
public enum eMotion
{
	/// <summary> The tired "hard" motion, played after sleeping. </summary>
	SLEEP = 27,
}
