/*
 * Groups the enums shared across the SDK: server environment, friend and friend-request list
 * kinds, refresh kinds, image sizes and message failure codes. Most members carry an
 * EnumDescription string. Every enum except MessageFailCode numbers from 1, so its default value 0
 * is not a named member.
 */
namespace Solvevel
{
    public class Type
    {
        // SDK에 대한 설정
        public enum Env
        {
            BETA = 1,
            /// <summary>
            /// PRODUCTION is 2. GcsSdk.Initialize always passes this value, while InitializeEx lets
            /// the caller pick.
            /// </summary>
            PRODUCTION,
        }

        // 소셜그래프 관련
        public enum Friend
        {
            [EnumDescription("bbm")]
            BBM_CONTACT_FOR_INVITATION = 1,
            [EnumDescription("bbmFeatured")]
            FEATURED_BBM_CONTACT_FOR_INVITATION,
            [EnumDescription("both")]
            FRIEND_WITH_BBM_CONTACTS,
            [EnumDescription("app")]
            FRIEND_WITHOUT_BBM_CONTACTS
        }

        public enum FriendRequest
        {
            [EnumDescription("appRecv")]
            USERS_WHO_SENT_REQUEST_TO_ME = 1,
            [EnumDescription("appSend")]
            USERS_I_SENT_REQUEST_TO = 2
        }

        public enum RefreshType
        {
            [EnumDescription("all")]
            USER_REFRESH_TYPE_ALL = 1,
            [EnumDescription("app")]
            USER_REFRESH_TYPE_FRIEND_WITHOUT_BBM_CONTACTS
        }

        // 이미지 변환에 필요한 크기 정보
        public enum ImageIn
        {
            [EnumDescription("original")]
            ORIGINAL = 1,
            [EnumDescription("small")]
            THUMB_SMALL,
            [EnumDescription("medium")]
            THUMB_MEDIUM,
            [EnumDescription("large")]
            THUMB_LARGE
        }

        /// <summary>
        /// Repeats ImageIn's members with the same numbers 1 to 4 and adds BBM as 5.
        /// </summary>
        public enum ImageOut
        {
            [EnumDescription("original")]
            ORIGINAL = 1,
            [EnumDescription("small")]
            THUMB_SMALL,
            [EnumDescription("medium")]
            THUMB_MEDIUM,
            [EnumDescription("large")]
            THUMB_LARGE,
            [EnumDescription("bbm")]
            BBM
        }

        // 메시지 전송 실패 이유
        public enum MessageFailCode
        {
            /// <summary>
            /// Starts at 0, so default(MessageFailCode) is NOT_FOUND. GcsResult maps raw codes of
            /// the same names onto these members.
            /// </summary>
            NOT_FOUND = 0,
            ALREADY_INSTALLED,
            ALREADY_FRIEND,
            ALREADY_SENT,
            EXCEEDS_QUOTA,
            FAIL_BBM,
            FAIL_PUSH
        }
    }
}
