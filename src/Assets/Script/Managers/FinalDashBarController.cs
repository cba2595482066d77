/*
 * Sizes a three-sprite progress bar once at startup, then redraws the fill whenever Value or Max
 * is assigned. Awake fits the container inside the back sprite, and the fill keeps its prefab
 * shape until one of the setters runs.
 */
using UnityEngine;

public class FinalDashBarController : MonoBehaviour
{
    public SpriteRenderer RendererBack;
    public SpriteRenderer RendererContainer;
    public SpriteRenderer RendererBar;
    public Vector2 pad = new Vector2(0.05f, 0.05f);

    public float value = 1f;
    public float max = 1f;

    public float Value
    {
        get { return this.value; }
        set
        {
            // Clamps to [0, max] before redrawing, so assigning 1.5 with max 1 stores 1.
            this.value = Mathf.Clamp(value, 0, max);
            RefreshBar();
        }
    }
    public float Max
    {
        get { return max; }
        set
        { 
            // Does not re-clamp the stored value; the Clamp01 in RefreshBar caps a fill whose
            // value now exceeds the new max.
            max = value;
            RefreshBar();
        }
    }

    void Awake() 
    {
        RefreshContainer();
    }
    private void RefreshContainer()
    {
        var boundsBack = RendererBack.bounds;
        var boundsContainer = RendererContainer.bounds;
        
        //canh giữa container với back
        RendererContainer.transform.localPosition = RendererContainer.transform.localPosition.Set(x: 0f);

        // Chỉnh kích thước container cho phù hợp 
        var barPaddingX = boundsBack.extents.x - pad.x;
        // Factor that makes the container span the back minus the padding: back extent 1.0, pad
        // 0.05 and container extent 0.5 give 0.95 / 0.5 = 1.9.
        var barSizeX = barPaddingX / boundsContainer.extents.x;
        var barPaddingY = boundsBack.extents.y - pad.y;
        var barSizeY = barPaddingY / boundsContainer.extents.y;

        RendererContainer.transform.localScale = RendererContainer.transform.localScale.ScaleBy(barSizeX, barSizeY);
    }

    private void RefreshBar()
    {
        var barScale = RendererBar.transform.localScale.SetX(Mathf.Clamp01(this.value / this.max));
        RendererBar.transform.localScale = barScale;
        // Shifts the fill left by the unfilled share of the container sprite's half-width: a ratio
        // of 0.25 with extent 0.5 puts it at -0.375.
        var barPosX = -RendererContainer.sprite.bounds.extents.x * (1 - barScale.x);
        RendererBar.transform.localPosition = RendererBar.transform.localPosition.SetX(barPosX);
    }

    public void SetSortingLayer(string _layerName)
    {
        RendererBack.sortingLayerName = _layerName;
        RendererContainer.sortingLayerName = _layerName;
        RendererBar.sortingLayerName = _layerName;
    }
}
