using System.Reflection;
using Solvevel.Exceptions;

namespace Solvevel.Profile {
    [Obfuscation(Feature = "virtualization", Exclude = false)]
    public class GetMyAvatarImageResult : GcsResult {
        /// <summary>
        /// constructor
        /// </summary>
        public GetMyAvatarImageResult() { }

        /// <summary>
        /// The User ID.
        /// </summary>
        public string UserId { get; internal set; }

        /// <summary>
        /// The image type.
        /// </summary>
        public Type.ImageOut ImageType { get; internal set; }

        /// <summary>
        /// The image format.
        /// </summary>
        public string Format { get; internal set; }

        /// <summary>
        /// The image byte[].
        /// </summary>
        public byte[] AvatarImage { get; internal set; }

        /// <summary>
        /// to string
        /// </summary>
        /// <returns>string</returns>
        public override string ToString() {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("GetMyAvatarImageResult \n{");

            // Logs only the array length, for example "length[2048]", and never the bytes. A
            // missing image shows as "null".
            string avatarImage = string.Empty;
            if (this.AvatarImage != null) {
                avatarImage = "length[" + this.AvatarImage.Length + "]";
            } else {
                avatarImage = "null";
            }

            stringBuilder.Append("UserId='").Append(this.UserId).Append("'");
            stringBuilder.Append(", ImageType='").Append(this.ImageType).Append("'");
            stringBuilder.Append(", Format='").Append(this.Format).Append("'");
            stringBuilder.Append(", AvatarImage='").Append(avatarImage).Append("'");

            stringBuilder.Append("}");

            return stringBuilder.ToString();
        }
    }

    public class GetMyAvatarImageTask : GcsTask<GetMyAvatarImageResult> {
        private GetMyAvatarImageTask() { }

        /// <summary>
        /// Get Avatar image from the cache, or from the sdk device when it is not cached.
        /// </summary>
        /// <param name="imageType">image in type.</param>
        /// <param name="callback">for getMyAvatarImage</param>
        public static void Execute(Type.ImageIn imageType, System.Action<Solvevel.Exceptions.GcsException, GetMyAvatarImageResult> callback) {
            // A true result means the cache has already answered the callback. Only on false is
            // the device layer asked, so the callback runs once per path.
            if (!ProfileCache.SharedInstance.MyAvatarImageCacheProcess(callback)) {
                // The requested ImageIn type goes only to the device call. The cache check above
                // does not receive it.
                DeviceManager.GetMyAvatarImage("GetMyAvatarImage", GcsSdk.SharedInstance.name, callback, imageType);
            }

            return;
        }

        /// <summary>
        /// Get Avatar image from the sdk device.
        /// </summary>
        /// <param name="mono">MonoBehaviour.</param>
        /// <param name="imageType">image in type.</param>
        /// <returns>The instance of the Executor.</returns>
        public static GetMyAvatarImageTask Execute(UnityEngine.MonoBehaviour mono, Type.ImageIn imageType) {
            // Unlike the callback overload, this one never consults the cache and always asks the
            // device layer.
            var task = new GetMyAvatarImageTask();
            DeviceManager.GetMyAvatarImage("GetMyAvatarImage", GcsSdk.SharedInstance.name, task, imageType);
            // The coroutine runs on the given MonoBehaviour, so the task's lifetime is tied to
            // that object staying active.
            task.coroutine = mono.StartCoroutine(task.InternalRoutine(task.InternalWaiter()));
            return task;
        }
    }
}
