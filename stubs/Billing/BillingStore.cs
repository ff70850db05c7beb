// Stands in for the platform billing plug-in behind DDDStoreBase: it initializes when the machine is
// online (offline its start-up fails), answers every Buy unpaid and restores nothing. Only a test's
// own call of Purchase(item) marks an item bought.
using System;
using UnityEngine;

public class BillingStore : DDDStoreBase
{
    public void Init()
    {
        if (AMUtils.AMNetwork.IsConnected()) Initialized();
        else InitializeFailed();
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
