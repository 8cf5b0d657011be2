/*
 * Exception with the fixed message "Coroutine was cancelled"; it takes no arguments.
 */
using Solvevel.Exceptions;

namespace Solvevel
{
	[System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class CoroutineCancelledException : GcsException
	{
		public CoroutineCancelledException()
			: base("Coroutine was cancelled")
		{
		}
	}
}
