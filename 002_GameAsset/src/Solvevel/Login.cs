using System.Reflection;

namespace Solvevel {
    [Obfuscation(Feature = "virtualization", Exclude = false)]
    public class LoginResult : GcsResult {
        /// <summary>
        /// constructor
        /// </summary>
        public LoginResult() { }

        /// <summary>
        /// New user ID.
        /// </summary>
        public string UserId { get; internal set; }

        /// <summary>
        /// New session key.
        /// </summary>
        public string SessionKey { get; internal set; }

        /// <summary>
        /// Is guest.
        /// </summary>
        public bool IsGuest { get; internal set; }

        /// <summary>
        /// to string
        /// </summary>
        /// <returns>string</returns>
        public override string ToString() {
            // Produces one log line, for example "LoginResult \n{UserId='u1', SessionKey='k',
            // IsGuest='False'}". Null strings append as nothing, giving "UserId=''".
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("LoginResult \n{");

            stringBuilder.Append("UserId='").Append(this.UserId).Append("'");
            stringBuilder.Append(", SessionKey='").Append(this.SessionKey).Append("'");
            // The bool appends as "True" or "False".
            stringBuilder.Append(", IsGuest='").Append(this.IsGuest).Append("'");

            stringBuilder.Append("}");

            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// The private constructor means instances exist only through the coroutine Execute overload,
    /// which registers the task before starting its waiter.
    /// </summary>
    public class LoginTask : GcsTask<LoginResult> {
        private LoginTask() { }

        /// <summary>
        /// Login using device credentials which will internally handle the case of when no saved credentials
        /// could be found ie. guest login.
        /// </summary>
        /// <param name="callback">for login</param>
        public static void Execute(System.Action<Solvevel.Exceptions.GcsException, LoginResult> callback) {
            // Clears the cached avatar before signing in, so the cache-first
            // GetMyAvatarImageTask.Execute cannot return an image cached for the previous sign-in
            // after the account changes.
            ProfileCache.SharedInstance.MyProfileAvatarClear();
            // The callback is passed straight to the device layer. This overload starts no
            // coroutine, so completion depends only on the device layer invoking the callback.
            DeviceManager.Login("Login", GcsSdk.SharedInstance.name, callback);
        }

        /// <summary>
        /// Login using device credentials which will internally handle the case of when no saved credentials
        /// could be found ie. guest login.
        /// </summary>
        /// <param name="mono">MonoBehaviour</param>
        /// <returns>The instance of the Executor.</returns>
        public static LoginTask Execute(UnityEngine.MonoBehaviour mono) {
            // Clears the avatar cache here too, so both overloads give the same cache behavior
            // after sign-in.
            ProfileCache.SharedInstance.MyProfileAvatarClear();

            var task = new LoginTask();
            // The task itself is the receiver of the device reply. It is registered before the
            // coroutine starts, so the waiter already has a pending request to wait on.
            DeviceManager.Login("Login", GcsSdk.SharedInstance.name, task);
            // Keeps the Coroutine handle on the task. The wait runs on the given MonoBehaviour, so
            // disabling or destroying it stops the wait.
            task.coroutine = mono.StartCoroutine(task.InternalRoutine(task.InternalWaiter()));

            return task;
        }
    }

    /// <summary>
    /// Plain record whose setters are internal, so only this assembly fills it. Game code reads it.
    /// </summary>
    public class User {
        /// <summary>
        /// constructor
        /// </summary>
        public User() { }

        /// <summary>
        /// The User ID.
        /// </summary>
        public string UserId { get; internal set; }

        /// <summary>
        /// The Display name.
        /// </summary>
        public string DisplayName { get; internal set; }

        /// <summary>
        /// The Nickname.
        /// </summary>
        public string Nickname { get; internal set; }

        /// <summary>
        /// The Request datetime to UnixTimeStamp (milli second).
        /// </summary>
        public long RequestDt { get; internal set; }

        /// <summary>
        /// The Last login datetime to UnixTimeStamp (milli second).
        /// </summary>
        public long LastLoginDt { get; internal set; }

        /// <summary>
        /// to string
        /// </summary>
        /// <returns>string</returns>
        public override string ToString() {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("User \n{");

            stringBuilder.Append("UserId='").Append(this.UserId).Append("'");
            stringBuilder.Append(", DisplayName='").Append(this.DisplayName).Append("'");
            stringBuilder.Append(", Nickname='").Append(this.Nickname).Append("'");
            // The timestamps are printed as raw millisecond counts, with no date formatting.
            stringBuilder.Append(", RequestDt='").Append(this.RequestDt).Append("'");
            stringBuilder.Append(", LastLoginDt='").Append(this.LastLoginDt).Append("'");

            stringBuilder.Append("}");

            return stringBuilder.ToString();
        }
    }

    public class MessageFailed {
        /// <summary>
        /// constructor
        /// </summary>
        public MessageFailed() { }

        /// <summary>
        /// The User ID.
        /// </summary>
        public string UserId { get; internal set; }

        /// <summary>
        /// The MessageFailCode.
        /// </summary>
        public Type.MessageFailCode MessageFailCode { get; internal set; }

        /// <summary>
        /// The detail of MessageFailCode.
        /// </summary>
        public string DetailMessage { get; internal set; }

        /// <summary>
        /// to string
        /// </summary>
        /// <returns>string</returns>
        public override string ToString() {
            // The label is "FailedRequest", not the class name, so search logs for that text.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("FailedRequest \n{");

            stringBuilder.Append("UserId='").Append(this.UserId).Append("'");
            stringBuilder.Append(", MessageFailCode='").Append(this.MessageFailCode).Append("'");
            stringBuilder.Append(", DetailMessage='").Append(this.DetailMessage).Append("'");

            stringBuilder.Append("}");

            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Setters are internal, so game code can read the address and template but never set them.
    /// </summary>
    public class CsEmailInfo {
        /// <summary>
        /// constructor
        /// </summary>
        public CsEmailInfo() { }

        /// <summary>
        /// The Email Address.
        /// </summary>
        public string EmailAddress { get; internal set; }

        /// <summary>
        /// The Template.
        /// </summary>
        public string Template { get; internal set; }

        /// <summary>
        /// to string
        /// </summary>
        public override string ToString() {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("GcsCsEmailInfo \n{");

            stringBuilder.Append("EmailAddress='").Append(this.EmailAddress).Append("'");
            stringBuilder.Append(", Template='").Append(this.Template).Append("'");

            stringBuilder.Append("}");

            return stringBuilder.ToString();
        }
    }
}
