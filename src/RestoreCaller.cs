/*
 * Lets a UI button start restoring purchases through the shared Purchaser.
 */
using UnityEngine;
public class RestoreCaller : MonoBehaviour
{
    public void PurchaseRestore()
    {
        Purchaser purchase = Purchaser.instance;
        purchase.RestorePurchases();
    }
}
