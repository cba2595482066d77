/*
 * Places pooled notification badges on UI panels and tracks which badge sits on which panel in a
 * static registry. The static ShowBadgeOnPanel calls spawn a badge from the "NoticeBadge" pool and
 * parent it to the panel. ShowOnPanel records each pairing. When the panel already has a badge and
 * duplicates are not allowed, ShowBadgeOnPanel returns null. Hide, HideAllBadgeOnPanel and
 * HideAllBadges despawn badges back to the pool and drop their records. The registry is static, so
 * it is shared by every badge.
 */
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;

public class NoticeBadgeController : MonoBehaviour
{
    private static GameObject prefab;

    static string prefabsPath = "Prefabs/HomeScreen/NoticeBadge/NoticeBadge";
    /// <summary>
    /// One entry is added per ShowOnPanel call, so a panel appears once for each badge placed on it
    /// when duplicates are allowed.
    /// </summary>
    static List<NoticeBadgeStoreData> currentNoticeBadgeStore = new List<NoticeBadgeStoreData>();

    private static NoticeBadgeController GenerateInstance()
    {
        if (prefab == null)
            prefab =  Resources.Load(prefabsPath) as GameObject;
        Transform badgeTransform=  PoolManager.Pools["NoticeBadge"].Spawn("NoticeBadge");
        NoticeBadgeController controller = badgeTransform.GetComponent<NoticeBadgeController>();
        return controller;
    }

    public static NoticeBadgeController ShowBadgeOnPanel(RectTransform rect, bool canDuplicated = false)
    {
        // Callers must handle null, which is returned when the panel already has a badge and
        // canDuplicated is false.
        if(IsShowingBadgeForPanel(rect) && !canDuplicated)
        {
            return null;
        }
        NoticeBadgeController controller = GenerateInstance();
        controller.ShowOnPanel(rect, controller.defaultAnchoredPosition);
        return controller;
    }

    public static NoticeBadgeController ShowBadgeOnPanel(RectTransform rect, Vector3 anchoredPosition, bool canDuplicated = false)
    {
        if (IsShowingBadgeForPanel(rect) && !canDuplicated)
        {
            return null;
        }
        NoticeBadgeController controller = GenerateInstance();
        controller.ShowOnPanel(rect, anchoredPosition);
        return controller;
    }

    public static void HideAllBadgeOnPanel(RectTransform rect)
    {
        List<NoticeBadgeStoreData> removeBadge = new List<NoticeBadgeStoreData>();

        foreach (NoticeBadgeStoreData badgeData in currentNoticeBadgeStore)
        {
            // Also collects entries whose panel has been destroyed, since a destroyed Unity object
            // compares equal to null.
            if (badgeData.rect == rect || badgeData.rect == null)
            {
                removeBadge.Add(badgeData);
            }
        }

        // Removal happens in a second pass because changing a list inside its own foreach throws.
        foreach (NoticeBadgeStoreData badgeData in removeBadge)
        {
            currentNoticeBadgeStore.Remove(badgeData);
            badgeData.DestroyBadge();
        }
    }

    public static void HideAllBadges()
    {
        foreach (NoticeBadgeStoreData badgeData in currentNoticeBadgeStore)
        {
            badgeData.DestroyBadge();
        }
        // The registry is replaced only after every badge has been despawned.
        currentNoticeBadgeStore = new List<NoticeBadgeStoreData>();
    }

    public static bool IsShowingBadgeForPanel(RectTransform rect)
    {
        foreach(NoticeBadgeStoreData badgeData in currentNoticeBadgeStore )
        {
            // Compares panel references and stops at the first match.
            if(badgeData.rect == rect)
            {
                return true;
            }  
        }
        return false;
    }

    /// <summary>
    /// Offset from the panel anchor, 10 units left and down by default.
    /// </summary>
    public Vector3 defaultAnchoredPosition = new Vector3(-10, -10);

    public void ShowOnPanel(RectTransform rect)
    {
        ShowOnPanel(rect, defaultAnchoredPosition);
    }

    public void ShowOnPanel(RectTransform rect, Vector3 anchoredPosition)
    {

        RectTransform myTransform = transform as RectTransform;
        // Passing false keeps the local layout relative to the new parent; the scale is then reset
        // to one.
        myTransform.SetParent(rect, false);
        myTransform.localScale = Vector3.one;

        myTransform.anchoredPosition = anchoredPosition;

        NoticeBadgeStoreData newBadgeData = new NoticeBadgeStoreData();
        newBadgeData.rect = rect;
        newBadgeData.badge = this;
        // Each call adds a new entry, even when this badge is already registered.
        currentNoticeBadgeStore.Add(newBadgeData);
    }

    public void Hide()
    {
        NoticeBadgeStoreData tempData = null;

        foreach (NoticeBadgeStoreData badgeData in currentNoticeBadgeStore)
        {
           // When several entries refer to this badge, only the last one found is removed.
           if(badgeData.badge == this)
            {
                tempData = badgeData;
            }
        }

        if(tempData != null)
        {
            currentNoticeBadgeStore.Remove(tempData);
        }
        
        // The badge returns to the pool whether or not a registry entry was found.
        PoolManager.Pools["NoticeBadge"].Despawn(transform);
    }
}

class NoticeBadgeStoreData
{
    public RectTransform rect;
    public NoticeBadgeController badge;


    public void DestroyBadge()
    {
        // Entries whose badge has been destroyed are skipped.
        if(badge != null)
        {
            PoolManager.Pools["NoticeBadge"].Despawn(badge.transform);
        }
    }
}
