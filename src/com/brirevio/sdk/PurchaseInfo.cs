/*
 * Holds a purchase's four string fields and logs them all when it is built. It can be built
 * directly or read from an Android Java object through that object's getter methods.
 */
using UnityEngine;

namespace com.brirevio.sdk
{
	public class PurchaseInfo
	{
		public string itemType;

		public string cpOrderId;

		public string extension;

		public string productId;

		public PurchaseInfo(string itemType, string cpOrderId, string productId, string extension)
		{
			this.itemType = itemType;
			this.cpOrderId = cpOrderId;
			this.productId = productId;
			this.extension = extension;
			Debug.Log("itemType=" + itemType + " cpOrderId=" + cpOrderId + " productId=" + productId + " extension=" + extension);
		}

		/// <summary>
		/// Calls four Java getters by name and passes their strings in constructor order: item
		/// type, order id, product id, then extension.
		/// </summary>
		public static PurchaseInfo FromJavaObject(AndroidJavaObject javaObject)
		{
			return new PurchaseInfo(javaObject.Call<string>("getItemType"), javaObject.Call<string>("getCpOrderId"), javaObject.Call<string>("getProductId"), javaObject.Call<string>("getExtension"));
		}
	}
}
