// Stand-in for the network library's ActionResult (TaldatecCore): the decoded reply of an action,
// named values and arrays of records, as the action's DecodePackage stores them.
public class ActionResult : ActionParam
{
}
