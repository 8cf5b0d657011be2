/*
 * Base class for the SDK's result types. It gives them string helpers for logging, and it turns a
 * raw map of user id to failure code into MessageFailed entries. convertMessageFailCode walks the
 * map and calls convertMessageFailed for each pair. That method drops two raw codes outright, maps
 * the known ones to a Type.MessageFailCode with a fixed detail text, and keeps any other code with
 * a generic text. No state is held between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace Solvevel
{
	public class GcsResult
	{
		/// <summary>
		/// Writes each item followed by a comma, so a list of a and b yields "[a,b,]" and an empty
		/// list yields "[]". A null list gives "null".
		/// </summary>
		protected String ListToString<T> (List<T> param)
		{
			if (param == null) 
			{
				return "null";
			}
			
			StringBuilder sbList = new StringBuilder("[");
			foreach(T t in param)
			{
				sbList.Append(t.ToString()).Append(",");
			}
			sbList.Append("]");
			
			return sbList.ToString();
		}

        public static String DictionaryToString(Dictionary<String, String> param)
        {
            if (param == null)
            {
                return "null";
            }
            else if (param.Count == 0)
            {
                // This early return is needed because Aggregate without a seed throws on an empty
                // sequence.
                return "[]";
            }

            StringBuilder sbList = new StringBuilder("[");
            // Joins pairs as {key:value} in dictionary enumeration order, so a→1, b→2 gives
            // "[{a:1},{b:2}]".
            sbList.Append(param.Select(x => "{" + x.Key + ":" + x.Value + "}").Aggregate((s1, s2) => s1 + "," + s2));
            sbList.Append("]");
			
            return sbList.ToString();
        }

        /// <summary>
        /// Input must not be null, since foreach over null throws. Pairs whose code converts to
        /// null are left out, so {u1: ALREADY_SENT, u2: PUSH} yields one entry, for u1, with
        /// "message is already sent".
        /// </summary>
        public List<MessageFailed> convertMessageFailCode(Dictionary<String, String> input)
        {
			List<MessageFailed> result = new List<MessageFailed>();

			foreach (KeyValuePair <String, String> pair in input)
			{
                MessageFailed mf = convertMessageFailed(pair.Key, pair.Value);

                if (mf != null)
				{
                    result.Add(mf);
				}
            }

            return result;
        }

        private MessageFailed convertMessageFailed(String userId, String rawCode)
        {
            MessageFailed messageFailed;

            switch (rawCode)
				{
                // These two raw codes produce no entry at all.
                case "BBM_MESSAGE":
                case "PUSH":
                    {
                    return null;
                }
                default:
                    {
                    messageFailed = new MessageFailed();
                    messageFailed.UserId = userId;
				
                    switch (rawCode)
				{
                        case "NOT_FOUND":
                            messageFailed.MessageFailCode = Type.MessageFailCode.NOT_FOUND;
                            messageFailed.DetailMessage = "target user not found";
                            break;
                        case "ALREADY_INSTALLED":
                            messageFailed.MessageFailCode = Type.MessageFailCode.ALREADY_INSTALLED;
                            messageFailed.DetailMessage = "target user already installed the app";
                    break;
                        case "ALREADY_FRIEND":
                            messageFailed.MessageFailCode = Type.MessageFailCode.ALREADY_FRIEND;
                            messageFailed.DetailMessage = "target user is already your friend";
                    break;
                        case "ALREADY_SENT":
                            messageFailed.MessageFailCode = Type.MessageFailCode.ALREADY_SENT;
                            messageFailed.DetailMessage = "message is already sent";
                    break;
                        case "EXCEEDS_QUOTA":
                            messageFailed.MessageFailCode = Type.MessageFailCode.EXCEEDS_QUOTA;
                            messageFailed.DetailMessage = "message quota exceeded";
                    break;
                        case "FAIL_BBM":
                            messageFailed.MessageFailCode = Type.MessageFailCode.FAIL_BBM;
                            messageFailed.DetailMessage = "failed to send BBM message";
                    break;
                        case "FAIL_PUSH":
                            messageFailed.MessageFailCode = Type.MessageFailCode.FAIL_PUSH;
                            messageFailed.DetailMessage = "failed to send PUSH message";
                    break;
                // Unknown codes keep the user id but leave MessageFailCode unassigned.
                default:
                            messageFailed.DetailMessage = "unspecified error";
					break;
				}

                    return messageFailed;
                }
			}
		}
	}
}
