/*
 * Tracks timed invisibility zones along the x axis. AddInvisibleRegion spawns a region prefab
 * right away, but the region only counts for IsVisible and GetVisibleK after its delay. It is
 * removed from the list again after its duration. The coroutines run on each region's own
 * component, because this class is not a MonoBehaviour.
 */
using System.Collections.Generic;
using UnityEngine;

internal class InvisibilityRegions
{
    private List<InvisibleRegion> regions = new List<InvisibleRegion>();

    internal void AddInvisibleRegion(Vector3 center, float radius, float duration, float delay)
    {
        var region = (GameObject.Instantiate(Resources.Load("InvisibleRegion", typeof(GameObject))) as GameObject).transform;
        var invisibleRegionClass = region.GetComponent<InvisibleRegion>();
        // The prefab is placed 3 units back along z from the center, but only center.x is passed
        // on for the visibility checks.
        region.position = center + Vector3.back * 3;
        invisibleRegionClass.SetCenter(center.x);
        invisibleRegionClass.SetRadius(radius);
        invisibleRegionClass.StartCoroutine(AddInvisibleRegionCoroutine(invisibleRegionClass, duration, delay));
    }

    private System.Collections.IEnumerator AddInvisibleRegionCoroutine(InvisibleRegion region, float duration, float delay)
    {
        yield return new WaitForSeconds(delay);
        regions.Add(region);
        region.StartCoroutine(RemoveRegion(region, duration));
    }

    internal bool IsVisible(Vector3 position)
    {
        
        foreach (var region in regions)
            if (region.IsInside(position))
                return false;
        return true;
    }

    private System.Collections.IEnumerator RemoveRegion(InvisibleRegion regionToRemove, float duration)
    {
        yield return new WaitForSeconds(duration);
        regions.Remove(regionToRemove);
        // The region stops counting as soon as it leaves the list. Its object is destroyed one
        // second later.
        GameObject.Destroy(regionToRemove.gameObject, 1);
    }

    /// <summary>
    /// Returns the lowest visibility factor over all active regions. For example, regions giving
    /// 0.3 and 0.8 yield 0.3, and no regions yields 1.
    /// </summary>
    public float GetVisibleK(Vector3 position)
    {
        if (regions.Count == 0)
            return 1;

        var f = 1f;

        foreach (var region in regions)
        {
            if (region.GetVisionK(position) < f)
            {
                f = region.GetVisionK(position);
            }
        }

        return f;
    }
}
