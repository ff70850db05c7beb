// Stands in for the platform billing plug-in behind DDDStoreBase: it initializes, answers every Buy
// unpaid and restores nothing. Only a test's own call of Purchase(item) marks an item bought.
using System;
using UnityEngine;

public class BillingStore : DDDStoreBase
{
    public void Init()
    {
        Initialized();
    }

    public override void Buy(DDDItemBase i, Action<DDDItemBase> c, Action<DDDItemBase> f)
    {
        base.Buy(i, c, f);
        PurchaseFailed(i);
    }

    public void Restore()
    {
        Debug.Log("[DDDSTORE]: no purchases to restore");
    }
}
