using System.Reflection;

namespace Solvevel.Profile {
    [Obfuscation(Feature = "virtualization", Exclude = false)]
    public class GetMyProfileResult : GcsResult {
        /// <summary>
        /// constructor
        /// </summary>
        public GetMyProfileResult() { }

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
        /// to string
        /// </summary>
        /// <returns>string</returns>
        public override string ToString() {
            // Null fields print as empty quotes, for example "Nickname=''".
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("GetMyProfileResult \n{");

            stringBuilder.Append("UserId='").Append(this.UserId).Append("'");
            stringBuilder.Append(", DisplayName='").Append(this.DisplayName).Append("'");
            stringBuilder.Append(", Nickname='").Append(this.Nickname).Append("'");

            stringBuilder.Append("}");

            return stringBuilder.ToString();
        }
    }

    public class GetMyProfileTask : GcsTask<GetMyProfileResult> {
        private GetMyProfileTask() { }

        /// <summary>
        /// Get user's profile from the cache, or from the sdk device when it is not cached.
        /// </summary>
        /// <param name="callback">for GetMyProfile</param>
        public static void Execute(System.Action<Solvevel.Exceptions.GcsException, GetMyProfileResult> callback) {
            // A true result means the cached profile was already delivered to the callback. False
            // sends the request to the device layer instead.
            if (!ProfileCache.SharedInstance.MyProfileCacheProcess(callback)) {
                DeviceManager.GetMyProfile("GetMyProfile", GcsSdk.SharedInstance.name, callback);
            }

            return;
        }

        /// <summary>
        /// Get user's profile from the sdk device.
        /// </summary>
        /// <param name="mono">MonoBehaviour.</param>
        /// <returns>The instance of the Executor.</returns>
        public static GetMyProfileTask Execute(UnityEngine.MonoBehaviour mono) {
            // This overload skips ProfileCache entirely and always asks the device layer, so it
            // can return fresher data than the callback overload.
            var task = new GetMyProfileTask();
            DeviceManager.GetMyProfile("GetMyProfile", GcsSdk.SharedInstance.name, task);
            // The task receives the device reply. The coroutine waits on it and is stopped if the
            // MonoBehaviour is disabled or destroyed.
            task.coroutine = mono.StartCoroutine(task.InternalRoutine(task.InternalWaiter()));
            return task;
        }
    }
}
