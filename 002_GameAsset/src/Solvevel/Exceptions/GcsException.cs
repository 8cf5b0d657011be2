using System;

namespace Solvevel.Exceptions
{
	/// <summary>
	/// An SDK call that failed. The plugin's reply names the kind (see GcsExceptionTypeTraits), and the
	/// task or callback that waited for the reply gets the exception of that kind.
	/// </summary>
	public class GcsException : Exception
	{
		public GcsException(string message)
			: base(message)
		{
		}

		public GcsException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	/// <summary>
	/// A failure of no known kind, or the SDK used in a way it does not support.
	/// </summary>
	public class UnspecifiedException : GcsException
	{
		public UnspecifiedException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// A message of the plugin that could not be read.
	/// </summary>
	public class JsonDeserializeException : GcsException
	{
		public JsonDeserializeException(string message)
			: base(message)
		{
		}

		public JsonDeserializeException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	/// <summary>
	/// A call that needs a signed-in user, made before any login.
	/// </summary>
	public class NotLoggedInException : GcsException
	{
		public NotLoggedInException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// A call about a user id that the platform does not know.
	/// </summary>
	public class UserNotFoundException : GcsException
	{
		public UserNotFoundException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// A request that the platform did not carry out (its service is not there).
	/// </summary>
	public class UnavailableException : GcsException
	{
		public UnavailableException(string message)
			: base(message)
		{
		}
	}
}
