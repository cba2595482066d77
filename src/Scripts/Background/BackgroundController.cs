/// <summary>
/// Mục đích: điều khiển background mà cần tạo ra hiệu ứng di chuyển, thay đổi kiểu bg bằng 1 message riêng.
/// 
/// * Mọi yêu cầu thay đổi các state của game phải được users gửi qua hàm public để tránh trường hợp đang chạy 1 state khác giữa state hiện tại và yêu cầu đt chuyển.
/// </summary>
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Script dùng để tạo ra 1 con bg di chuyển dc từ trên xuống dưới.
/// 
/// Cách dùng: 
/// + Kéo script này vào 1 gameObject dc khai báo.
/// + Gọi các hàm public để điều khiển.
/// </summary>
public class BackgroundController : MonoBehaviour
{
    [Header("--------")]
    [SerializeField]
    private State state;
    [SerializeField]
    private SubState subState;
    [SerializeField]
    private StyleChangeBackground styleChangeBg;

    public GameObject rowPrefab;
    public GameObject piecePrefab;

    public List<StyleBackground> listBgNormal;
    public List<StyleBackground> listBgAdvance;
    public List<StyleBackground> listBgHell;
    /// <summary>
    /// Set by SetUpChangeStyleBg to the normal, advance or hell list for the current stage; the
    /// change coroutines and the recycled-row branch of DoActionMove take the new sprite from it at
    /// indexBg.
    /// </summary>
    private List<StyleBackground> listBgCurrent;

    /// <summary>
    /// Holds the row and column cursor of the top-to-bottom change; DoActionMove bumps IndexRow
    /// when it moves a row to the top, so the cursor stays on the same physical row.
    /// </summary>
    public StyleChangeBg_TopToBottom_Info styleChangeTopToBottom;

    public StyleChangeBg_CenterToBothSides_Info styleChangeCenterToBothSide;

    public StyleChangeBg_BothSidesToCenter_Info styleChangeBothSidesToCenter;
    /// <summary>
    /// Downward scroll in world units per second, applied per fixed step; BackgroundManager
    /// rewrites it, and SetUpMove may override it.
    /// </summary>
    public float speed;

    /// <summary>
    /// Sprite size of one piece, measured in Install; hPiece is also the spacing used when a row is
    /// recycled to the top.
    /// </summary>
    private float wPiece, hPiece;
    /// <summary>
    /// Full grid size computed in Install and returned by GetWidth and GetHeight; BackgroundManager
    /// uses the width to clamp horizontal scrolling.
    /// </summary>
    private float wMap, hMap;


    /// <summary>
    /// Index of the sprite in use: into listBgNormal after SetRandomBg, into listBgCurrent after a
    /// style change; a new change avoids drawing the same number again.
    /// </summary>
    private int indexBg;
    /// <summary>
    /// The public actions return early until Install has built the grid, since they walk the row
    /// and piece children it creates.
    /// </summary>
    private bool isInstalled;

    /// <summary>
    /// Static handle set in Awake and cleared in OnDestroy; with several instances, the last one
    /// awakened is returned.
    /// </summary>
    private static BackgroundController ins;
	
    #region Event
	void Start ()
    {
	
	}

    /// <summary>
    /// Use initialize before Start().
    /// </summary>
    void Awake()
    {
        // Awake runs before any Start, so Instance is ready for BackgroundManager.Start, and the
        // flags are cleared before anything can call Install.
        ins = this;

        isInstalled = false;
        state = State.none;
        subState = SubState.none;
    }

    private void OnDestroy()
    {
        ins = null;
    }
	
	#endregion


	#region Main Functions

	public static BackgroundController Instance
	{
		get
		{
			return ins;
		}
	}

    public StyleChangeBackground StyleChangeBg
    {
        get { return styleChangeBg; }
        // Setting this while a change runs alters how DoActionMove treats recycled rows, but not
        // which change coroutine is already running.
        set { styleChangeBg = value; }
    }

    public float GetWidth()
    {
        return wMap;
    }

    public float GetHeight()
    {
        return hMap;
    }

    /// <summary>
    /// Hàm hiển thị bg 
    /// </summary>
    public void Install()
    {
        // Install runs once; later calls do nothing, so the grid is not rebuilt for a new camera
        // size.
        if (!isInstalled)
        {
            float sizeX = StaticObj.SizeOfCamera().x;
            float sizeY = StaticObj.SizeOfCamera().y;

            wPiece = piecePrefab.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            hPiece = piecePrefab.GetComponent<SpriteRenderer>().sprite.bounds.size.y;

            //khoang cach giua cac piece
            float disX = 0;
            float disY = 0;

            //tinh so luong piece theo kich thuoc man hinh cua camera
            int numColumn = (int)(sizeX / (wPiece + disX)) + 2;
            // Column count is the number of whole pieces across the view plus two, plus one more
            // for a partial piece, then rounded up to even. Example: view width 10 and piece width
            // 3 give 3 + 2 = 5, the remainder 1 makes 6, which is already even. The even count
            // lets the side-based change styles split each row into two equal halves.
            if (sizeX % (wPiece + disX) != 0)
                numColumn++;

            if (numColumn % 2 != 0)
                numColumn++;

            // Rows are the whole pieces down the view, plus one for a remainder, plus two spare
            // rows so a row can leave the view before it is recycled. Example: height 18 and piece
            // height 4 give 4, the remainder 2 makes 5, and the spares make 7.
            int numRow = (int)(sizeY / (hPiece + disY));
            if (sizeY % (hPiece + disY) != 0)
                numRow++;
            numRow += 2;

            //tinh lai kich thuoc cua map
            wMap = numColumn * (wPiece + disX) - disX;
            // With zero gaps the examples give a grid 6 × 3 = 18 wide and 7 × 4 = 28 tall.
            hMap = numRow * (hPiece + disY) - disY;

            //toa do bat dau
            float cornerX = Camera.main.transform.position.x - ((wPiece + disX) * numColumn - disX) / 2.0f + wPiece / 2.0f;
            // cornerX and cornerY are the centre of the top-left piece: half the grid minus half a
            // piece away from the camera. Example: an 18-wide grid with 3-wide pieces gives camX -
            // 9 + 1.5. Row 0 is the top row, so child order runs top to bottom, which DoActionMove
            // and the top-to-bottom change depend on.
            float cornerY = Camera.main.transform.position.y + ((hPiece + disY) * numRow - disY) / 2.0f - hPiece / 2.0f;

            //tao ra map: creat row;
            for (int i = 0; i < numRow; i++)
            {
                //tao ra row
                GameObject row = (GameObject)Instantiate(rowPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                // Each row becomes a child of this object and parents its own pieces, giving the
                // two-level layout every other method indexes with GetChild(i).GetChild(j).
                row.transform.SetParent(transform);

                //tao ra piece
                for (int j = 0; j < numColumn; j++)
                {
                    GameObject piece = (GameObject)Instantiate(piecePrefab, new Vector3(0, 0, 0), Quaternion.identity);
                    piece.transform.SetParent(row.transform);
                    Vector3 pos = piece.transform.position;
                    // Only x is set per piece, while its row still sits at the origin; the row's
                    // later move carries the pieces to the row's height.
                    pos.x = cornerX + j * (wPiece + disX);
                    piece.transform.position = pos;
                }

                // Row i is placed i piece heights below cornerY.
                row.transform.position = new Vector3(Camera.main.transform.position.x, cornerY - i * (hPiece + disY), 0);
            }

            isInstalled = true;
        }
    }

    /// <summary>
    /// Hàm set hình ảnh đại diện cho bg
    /// </summary>
    public void SetRandomBg()
    {
        // Always draws from listBgNormal, whatever the stage. The int form of Random.Range
        // excludes the upper bound, so any index of a non-empty list can come out.
        indexBg = Random.Range(0, listBgNormal.Count);

        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                // Every piece of every row gets the same sprite.
                transform.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().sprite = listBgNormal[indexBg].sprite;
            }
        }
    }



    /// <summary>
    /// Hàm nhận message thực hiện di chuyển.
    /// Các yêu cầu khác luôn luôn được quẳng xuống dc do đang có 1 state đang chạy.
    /// </summary>
    public void SetUpMove(float _startSpeed = -1)
    {
        // Before Install there are no rows to move, so the request is dropped.
        if (!isInstalled)
            return;

        // A call made while already moving starts no second coroutine and leaves the speed
        // unchanged.
        if (state != State.move)
        {
            state = State.move;

            // The default -1, or any value up to 0, keeps the current speed.
            if (_startSpeed > 0)
                speed = _startSpeed;

            StartCoroutine(DoActionMove());
        }
    }
	#endregion


	#region State Move

    //damn toa do cai background cu xuong duoi va nhac no len trong lan tiep theo(dung cho background)
    IEnumerator DoActionMove()
    {
        if (!isInstalled)
        {
            state = State.none;
            yield break;
        }

        // Runs once per fixed step for as long as state stays move.
        while (state == State.move)
        {
            //di chuyen tu tren xuong:
            yield return new WaitForFixedUpdate();
            for (int i = 0; i < transform.childCount; i++)
            {
                Vector3 _pos = transform.GetChild(i).position;
                // Example: speed 2 and a fixed step of 0.02 s move each row 0.04 units per step.
                _pos.y -= speed * Time.fixedDeltaTime;
                transform.GetChild(i).position = _pos;
            }

            //cailaibg:            
            for (int i = 0; i < transform.childCount; i++)
            {
                Vector3 _pos = transform.GetChild(i).position;
                Vector3 _posCamera = Camera.main.transform.position;
                // A row is recycled once its top edge (centre plus half a piece) has dropped to or
                // below the bottom of the camera view.
                if (_pos.y + hPiece / 2 <= (_posCamera.y - StaticObj.SizeOfCamera().y / 2))
                {
                    // The row is placed one piece height above child 0, the current top row, and
                    // then made first sibling, which keeps child 0 the topmost row. Moving child i
                    // to index 0 shifts only the children before it, so the loop's later indices
                    // stay valid.
                    _pos.y = transform.GetChild(0).position.y + hPiece;
                    transform.GetChild(i).position = _pos;

                    if (subState == SubState.changeStyleBg)
                    {
                        if (styleChangeBg == StyleChangeBackground.topToBottom)
                        {
                            for (int j = 0; j < transform.GetChild(i).childCount; j++)
                            {
                                // The recycled row moves above the row being flipped, into the
                                // part already changed, so its tweens are stopped, its rotation is
                                // reset and the new sprite is applied at once.
                                LeanTween.cancel(transform.GetChild(i).GetChild(j).gameObject);
                                transform.GetChild(i).GetChild(j).rotation = Quaternion.identity;
                                transform.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().sprite = listBgCurrent[indexBg].sprite;
                            }
                            transform.GetChild(i).SetAsFirstSibling();
                            // Moving this row to index 0 pushed every earlier row up by one index,
                            // so the cursor is raised to stay on the same physical row.
                            styleChangeTopToBottom.IndexRow++;
                        }
                        else if (styleChangeBg == StyleChangeBackground.centerToBothSides)
                        {
                            // The side-based styles flip every row in each step, so a recycled row
                            // only needs to be reordered.
                            transform.GetChild(i).SetAsFirstSibling();
                        }
                        else if (styleChangeBg == StyleChangeBackground.bothSidesToCenter)
                        {
                            transform.GetChild(i).SetAsFirstSibling();
                        }
                    }
                    else
                    {
                        transform.GetChild(i).SetAsFirstSibling();
                    }
                }
            }
        }


    }

	#endregion


	#region State Change bg

    public void SetUpChangeStyleBg(StyleChangeBackground _style)
    {
        if (!isInstalled)
            return;

        // While a change is running, further requests are ignored and the style is not switched.
        if (subState != SubState.changeStyleBg)
        {
            subState = SubState.changeStyleBg;
            styleChangeBg = _style;

            //Show new bg
            List<int> listIndexAvailible = new List<int>();
            if (WaveManagerControler.GetInstance() != null)
            {
                // Stages 0–1 use listBgNormal, stages 2–3 use listBgAdvance, and any other value,
                // negatives included, uses listBgHell; without a wave manager the normal list is
                // used.
                if (WaveManagerControler.GetInstance().IndexStage >= 0 && WaveManagerControler.GetInstance().IndexStage < 2)
                {
                    listBgCurrent = listBgNormal;
                    for (int i = 0; i < listBgNormal.Count; i++)
                        listIndexAvailible.Add(i);
                }
                else if (WaveManagerControler.GetInstance().IndexStage >= 2 && WaveManagerControler.GetInstance().IndexStage < 4)
                {
                    listBgCurrent = listBgAdvance;
                    for (int i = 0; i < listBgAdvance.Count; i++)
                        listIndexAvailible.Add(i);
                }
                else
                {
                    listBgCurrent = listBgHell;
                    for (int i = 0; i < listBgHell.Count; i++)
                        listIndexAvailible.Add(i);
                }
            }
            else
            {
                listBgCurrent = listBgNormal;
                for (int i = 0; i < listBgNormal.Count; i++)
                    listIndexAvailible.Add(i);
            }
            // Draws an index different from indexBg when the list has more than one entry, by
            // removing a repeated draw and drawing again. Example: with 3 entries and indexBg 1, a
            // draw of 1 leaves 0 and 2, so the next draw differs. With one entry the same index is
            // kept, and an empty list fails at the indexer. indexBg may belong to an earlier list,
            // so only the number is compared.
            int tempIndexBg = listIndexAvailible[Random.Range(0, listIndexAvailible.Count)];
            while (tempIndexBg == indexBg && listIndexAvailible.Count > 1)
            {
                listIndexAvailible.Remove(tempIndexBg);
                tempIndexBg = listIndexAvailible[Random.Range(0, listIndexAvailible.Count)];
            }
            indexBg = tempIndexBg;


            // Each style resets its cursor before its coroutine starts; the coroutines then
            // advance these cursors themselves.
            switch (styleChangeBg)
            {
                case StyleChangeBackground.topToBottom:
                    styleChangeTopToBottom.IndexRow = 0;
                    styleChangeTopToBottom.IndexCol = 0;
                    StartCoroutine(DoActionChangeStyleBg_TopToBottom());
                    break;
                case StyleChangeBackground.centerToBothSides:
                    styleChangeCenterToBothSide.IndexHalfSide = 0;
                    StartCoroutine(DoActionChangeStyleBg_CenterToBothSides());
                    break;
                case StyleChangeBackground.bothSidesToCenter:
                    styleChangeBothSidesToCenter.IndexSide = 0;
                    StartCoroutine(DoActionChangeStyleBg_BothSidesToCenter());
                    break;
            }
        }
    }

    /// <summary>
    /// Flips pieces one at a time, row by row from the top, waiting timeDelayToChangeNextPiece
    /// before each piece; each flip starts a LeanTween half turn about Y and sets the new sprite at
    /// once.
    /// </summary>
    IEnumerator DoActionChangeStyleBg_TopToBottom()
    {
        if (!isInstalled)
        {
            subState = SubState.none;
            yield break;
        }

        if (styleChangeBg != StyleChangeBackground.topToBottom)
            yield break;

        //xoay nguoc lai toan bo bg
        int _maxRow = transform.childCount;
        // DoActionMove only reorders rows and adds none, so the row count read at the start holds
        // throughout.
        while (styleChangeTopToBottom.IndexRow < _maxRow)
        {
            int _maxCol = transform.GetChild(styleChangeTopToBottom.IndexRow).childCount;

            // The change sound plays once per row, and only while a GamePlayManager instance
            // exists.
            if (GamePlayManager.GetInstance() != null)
            {
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.changeBg);
            }
            while (styleChangeTopToBottom.IndexCol < _maxCol)
            {
                //load anh moi                
                yield return new WaitForSeconds(styleChangeTopToBottom.timeDelayToChangeNextPiece);

                // DoActionMove may push IndexRow past the last row while this coroutine waits, so
                // the cursor is checked again before indexing.
                if (styleChangeTopToBottom.IndexRow >= _maxRow)
                {
                    yield return new WaitForSeconds(0.5f);
                    subState = SubState.none;
                    yield break;
                }

                Transform _pieceTransform = transform.GetChild(styleChangeTopToBottom.IndexRow).GetChild(styleChangeTopToBottom.IndexCol).transform;
                // Adds 180 degrees to the current Y angle, so a piece that is already flipped
                // turns a further half turn.
                float _to = _pieceTransform.rotation.eulerAngles.y + 180f;

                LeanTween.rotateY(transform.GetChild(styleChangeTopToBottom.IndexRow).GetChild(styleChangeTopToBottom.IndexCol).gameObject, _to, styleChangeTopToBottom.timeToChangeStyleBg);
                transform.GetChild(styleChangeTopToBottom.IndexRow).GetChild(styleChangeTopToBottom.IndexCol).GetComponent<SpriteRenderer>().sprite = listBgCurrent[indexBg].sprite;

                styleChangeTopToBottom.IndexCol++;
                // At the end of a row, the column cursor goes back to 0 before the row cursor
                // advances.
                if (styleChangeTopToBottom.IndexCol >= _maxCol)
                {
                    styleChangeTopToBottom.IndexCol = 0;
                    break;
                }
            }

            styleChangeTopToBottom.IndexRow++;
        }

        // subState is cleared only after a 0.5 s pause following the last flip, so new change
        // requests are still refused during that pause.
        yield return new WaitForSeconds(0.5f);

        subState = SubState.none;
    }
    /// <summary>
    /// Flips one column pair per step in every row at once, starting at the middle and moving
    /// outward. Example with 6 columns: step 0 flips columns 2 and 3, step 1 flips 1 and 4, and
    /// step 2 flips 0 and 5. The left column turns -180 degrees and the right one +180.
    /// </summary>
    IEnumerator DoActionChangeStyleBg_CenterToBothSides()
    {
        if (!isInstalled)
        {
            subState = SubState.none;
            yield break;
        }

        if (styleChangeBg != StyleChangeBackground.centerToBothSides)
            yield break;


        // The column count is taken from the first row; Install gives every row the same count.
        int _maxCol = transform.GetChild(0).childCount;
        //xoay nguoc lai toan bo bg
        while (styleChangeCenterToBothSide.IndexHalfSide < _maxCol / 2)
        {
            yield return new WaitForSeconds(styleChangeCenterToBothSide.timeDelayToChangeNextPiece);
            // The sound plays once per step, not once per row.
            if (GamePlayManager.GetInstance() != null)
            {
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.changeBg);
            }

            for (int i = 0; i < transform.childCount; i++)
            {
                // Left-of-centre column: n/2 - h - 1, where n is the column count and h is the
                // step.
                styleChangeCenterToBothSide.IndexCol = transform.GetChild(i).childCount / 2 - styleChangeCenterToBothSide.IndexHalfSide - 1;
                //Load anh
                Transform _pieceTransform = transform.GetChild(i).GetChild(styleChangeCenterToBothSide.IndexCol).transform;
                float _to = _pieceTransform.rotation.eulerAngles.y - 180f;

                LeanTween.rotateY(transform.GetChild(i).GetChild(styleChangeCenterToBothSide.IndexCol).gameObject, _to, styleChangeCenterToBothSide.timeToChangeStyleBg);
                transform.GetChild(i).GetChild(styleChangeCenterToBothSide.IndexCol).GetComponent<SpriteRenderer>().sprite = listBgCurrent[indexBg].sprite;


                //Load anh
                styleChangeCenterToBothSide.IndexCol = transform.GetChild(i).childCount / 2 + styleChangeCenterToBothSide.IndexHalfSide;
                _pieceTransform = transform.GetChild(i).GetChild(styleChangeCenterToBothSide.IndexCol).transform;
                _to = _pieceTransform.rotation.eulerAngles.y + 180f;

                LeanTween.rotateY(transform.GetChild(i).GetChild(styleChangeCenterToBothSide.IndexCol).gameObject, _to, styleChangeCenterToBothSide.timeToChangeStyleBg);
                transform.GetChild(i).GetChild(styleChangeCenterToBothSide.IndexCol).GetComponent<SpriteRenderer>().sprite = listBgCurrent[indexBg].sprite;
            }

            styleChangeCenterToBothSide.IndexHalfSide++;
        }

        yield return new WaitForSeconds(0.5f);

        subState = SubState.none;
    }
    /// <summary>
    /// Uses the same stepping as the centre-outward style in reverse order. With 6 columns, step 0
    /// flips columns 0 and 5, step 1 flips 1 and 4, and step 2 flips 2 and 3. The left column turns
    /// +180 degrees and the right one -180.
    /// </summary>
    IEnumerator DoActionChangeStyleBg_BothSidesToCenter()
    {
        if (!isInstalled)
        {
            subState = SubState.none;
            yield break;
        }

        if (styleChangeBg != StyleChangeBackground.bothSidesToCenter)
            yield break;


        int _maxCol = transform.GetChild(0).childCount;
        //xoay nguoc lai toan bo bg
        while (styleChangeBothSidesToCenter.IndexSide < _maxCol / 2)
        {
            yield return new WaitForSeconds(styleChangeBothSidesToCenter.timeDelayToChangeNextPiece);
            if (GamePlayManager.GetInstance() != null)
            {
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.changeBg);
            }

            for (int i = 0; i < transform.childCount; i++)
            {
                styleChangeBothSidesToCenter.IndexCol = styleChangeBothSidesToCenter.IndexSide;
                //Load anh
                Transform _pieceTransform = transform.GetChild(i).GetChild(styleChangeBothSidesToCenter.IndexCol).transform;
                float _to = _pieceTransform.rotation.eulerAngles.y + 180f;

                LeanTween.rotateY(transform.GetChild(i).GetChild(styleChangeBothSidesToCenter.IndexCol).gameObject, _to, styleChangeBothSidesToCenter.timeToChangeStyleBg);
                transform.GetChild(i).GetChild(styleChangeBothSidesToCenter.IndexCol).GetComponent<SpriteRenderer>().sprite = listBgCurrent[indexBg].sprite;


                //Load anh
                styleChangeBothSidesToCenter.IndexCol = transform.GetChild(i).childCount - 1 - styleChangeBothSidesToCenter.IndexSide;
                // Mirror column counted from the right end: n - 1 - h.
                _pieceTransform = transform.GetChild(i).GetChild(styleChangeBothSidesToCenter.IndexCol).transform;
                _to = _pieceTransform.rotation.eulerAngles.y - 180f;

                LeanTween.rotateY(transform.GetChild(i).GetChild(styleChangeBothSidesToCenter.IndexCol).gameObject, _to, styleChangeBothSidesToCenter.timeToChangeStyleBg);
                transform.GetChild(i).GetChild(styleChangeBothSidesToCenter.IndexCol).GetComponent<SpriteRenderer>().sprite = listBgCurrent[indexBg].sprite;
            }

            styleChangeBothSidesToCenter.IndexSide++;
        }

        yield return new WaitForSeconds(0.5f);

        subState = SubState.none;
    }
	#endregion

    /// <summary>
    /// Các state của game.
    /// </summary>
    public enum State
    {
        none	= 0, 
        move	= 1,
    }

    /// <summary>
    /// Cac kieu change background
    /// </summary>
    public enum StyleChangeBackground
    {
        topToBottom = 0,
        centerToBothSides = 1,
        bothSidesToCenter = 2,
    }

    public enum SubState
    {
        /// <summary>
        /// While this is none, SetUpChangeStyleBg may start a change; the change coroutines set it
        /// back to none when they finish.
        /// </summary>
        none            = 0,
        changeStyleBg   = 1,
    }
}
