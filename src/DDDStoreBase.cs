/*
 * Base for store plug-ins: Buy records one pending success handler and one failure handler,
 * Purchase or PurchaseFailed invokes the matching handler and clears it, and Initialized or
 * InitializeFailed reports setup through onInit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class DDDStoreBase
{
    public bool isPurchasing;
    public bool inited;
    protected Action<DDDItemBase> callback;
    protected Action<DDDItemBase> fail;

    /// <summary>
    /// Defaults to a no-op, so Initialized and InitializeFailed can call it without a null check.
    /// </summary>
    public Action<bool> onInit = (a) => { };

    static private Action<bool> hs;
    /// <summary>
    /// Only records the handlers, so a second Buy before an outcome replaces the first pair.
    /// </summary>
    public virtual void Buy(DDDItemBase i,Action<DDDItemBase> c, Action<DDDItemBase> f)
    {
        callback = c;
        fail = f;
    }

    public virtual void InitializeFailed()
    {
        onInit(false);
        Debug.LogError("[DDDSTORE]: Can't init store plug-in");
    }

    public virtual void Purchase(DDDItemBase item)
    {
        Debug.Log("[DDDSTORE]: Purchased " + item.id);
        if (item is DDDItemNonconsumable)
        {
            (item as DDDItemNonconsumable).bought = true;
        }
        if (item is DDDItemSubscription)
        {
            (item as DDDItemSubscription).bought = true;
        }
        // Invoked at most once per Buy; fail stays set until a failure or the next Buy overwrites
        // it.
        if (callback != null)
        {
            callback(item);
            callback = null;
        }
    }

    public virtual void PurchaseFailed(DDDItemBase item)
    {
        Debug.LogError("[DDDSTORE]: Can't buy item" + item.id);
        if (fail != null)
        {
            fail(item);
            fail = null;
        }
    }
    public virtual void Initialized()
    {
        inited = true;
        onInit(true);
        Debug.Log("[DDDSTORE]: inited store plug-in");
    }

}
