namespace Solvevel.Exceptions
{
	/// <summary>
	/// The exception part of a plugin reply, {"type": kind, "message": text}; CreateFromType turns it
	/// into the GcsException of that kind.
	/// </summary>
	public class GcsExceptionTypeTraits
	{
		public string Type
		{
			get;
			internal set;
		}

		public string Message
		{
			get;
			internal set;
		}

		/// <summary>
		/// A kind this side does not know becomes an UnspecifiedException with the plugin's message.
		/// </summary>
		public static GcsException CreateFromType(GcsExceptionTypeTraits traits)
		{
			switch (traits.Type)
			{
				case "NotLoggedIn":
					return new NotLoggedInException(traits.Message);
				case "UserNotFound":
					return new UserNotFoundException(traits.Message);
				case "Unavailable":
					return new UnavailableException(traits.Message);
				default:
					return new UnspecifiedException(traits.Message);
			}
		}

		public override string ToString()
		{
			return Type + ": " + Message;
		}
	}
}
