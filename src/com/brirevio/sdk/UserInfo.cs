/*
 * Holds a user's id, name and token, set directly or read from an Android Java object's getters.
 */
using UnityEngine;

namespace com.brirevio.sdk
{
	public class UserInfo
	{
		public string userId;

		public string userName;

		public string userToken;

		public UserInfo(string userId, string userName, string userToken)
		{
			this.userId = userId;
			this.userName = userName;
			this.userToken = userToken;
			// Only the id and name are logged; the token is not.
			Debug.Log("userid=" + userId + " userName=" + userName);
		}

		public static UserInfo FromJavaObject(AndroidJavaObject javaObject)
		{
			// Getter results pass through in id, name, token order.
			return new UserInfo(javaObject.Call<string>("getUserId"), javaObject.Call<string>("getUserName"), javaObject.Call<string>("getUserToken"));
		}
	}
}
