/*
 * Serializable settings for background style changes: a sprite holder and three info classes, one
 * per change pattern. Each info class has a delay between pieces, a change duration and a pair of
 * index properties. The indexes are private fields without SerializeField, so Unity does not save
 * them with the settings.
 */
using UnityEngine;

[System.Serializable]
public class StyleBackground
{
	public Sprite sprite;
}

[System.Serializable]
public class StyleChangeBg_TopToBottom_Info
{
    public float timeDelayToChangeNextPiece;
    public float timeToChangeStyleBg;

    int indexRow;
    int indexCol;

    public int IndexRow { set { indexRow = value; } get { return indexRow; } }
    public int IndexCol { set { indexCol = value; } get { return indexCol; } }
}

[System.Serializable]
public class StyleChangeBg_CenterToBothSides_Info
{
    public float timeDelayToChangeNextPiece;
    public float timeToChangeStyleBg;

    int indexHalfSide;
    int indexCol;

    public int IndexHalfSide { set { indexHalfSide = value; } get { return indexHalfSide; } }
    public int IndexCol { set { indexCol = value; } get { return indexCol; } }
}

[System.Serializable]
public class StyleChangeBg_BothSidesToCenter_Info
{
    public float timeDelayToChangeNextPiece;
    public float timeToChangeStyleBg;

    int indexSide;
    int indexCol;

    public int IndexSide { set { indexSide = value; } get { return indexSide; } }
    public int IndexCol { set { indexCol = value; } get { return indexCol; } }
}
