/*
 * Forwards each remove-ads purchase button to the scene's IAPManager, looked up anew on every
 * press; the variants differ only in which IAPManager method they call.
 */
using UnityEngine;

public class RemoveAdsManager : MonoBehaviour {

	public void _Buy_PRODUCT_REMOVE_ADS()
	{
        FindObjectOfType<IAPManager>().Buy_PRODUCT_REMOVE_ADS();
	}

	public void _Buy_PRODUCT_REMOVE_ADS_200D()
	{
		FindObjectOfType<IAPManager>().Buy_PRODUCT_REMOVE_ADS_200D();
	}

	public void _Buy_PRODUCT_REMOVE_ADS_500D()
	{
		FindObjectOfType<IAPManager>().Buy_PRODUCT_REMOVE_ADS_500D();
	}

	public void _Buy_PRODUCT_REMOVE_ADS_1000D()
	{
		FindObjectOfType<IAPManager>().Buy_PRODUCT_REMOVE_ADS_1000D();
	}


		
}
