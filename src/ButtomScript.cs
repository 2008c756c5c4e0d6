/*
 * Drives the number keypad on the puzzle screen. In guiding mode, tapping a key writes the number
 * straight into the cell. Otherwise the tap picks up the key's child image as MoveNum, and Update
 * then drags it 120 units above the pointer. When the mouse is released, a short drag with a cell
 * already selected writes the tapped number. Any other release raycasts from the dragged image for
 * a placeable ground block, makes that block the selected cell, and writes the image's name parsed
 * as a number. Pen/pencil switching, deleting and the staggered entry animation of the keys are
 * handled here too, and in guiding mode actions report step numbers to the guiding panel.
 */
using UnityEngine;
using System.Collections;

public class ButtomScript : MonoBehaviour {
    /// <summary>
    /// Sign1 is shown in pen mode and Sign2 in pencil mode; OnEnable and UpdateOperaMode keep
    /// exactly one of them active.
    /// </summary>
    public GameObject Sign1;//选择的图片
    public GameObject Sign2;
    /// <summary>
    /// Keys indexed by number minus one, so the key for 1 is Num[0]; each key's first child carries
    /// the Animation, is the image that gets dragged, and must be named with a number int.Parse
    /// accepts.
    /// </summary>
    public GameObject[] Num;
    /// <summary>
    /// Non-null only while a number is being dragged; Update, RayInfo and SetMoveNumIsNull all
    /// dereference it.
    /// </summary>
    public GameObject MoveNum;
    public int nums;
    public Vector3 StartMovePosition;
    Animation numAni;
    private bool FirstSelect4;
    /// <summary>
    /// FirstSelect4 and IsFirstDelect let the guiding panel receive one step the first time an
    /// action happens and a different step afterwards.
    /// </summary>
    bool IsFirstDelect;
    RaycastHit hit = new RaycastHit();
    // Use this for initialization
    void Start() {
    }
    /// <summary>
    /// Every time the keypad is shown it returns to pen mode and replays the key entry animation.
    /// </summary>
    void OnEnable() {
        GameData.operationMode = OperationMode.pen;
        Sign1.SetActive(true);
        Sign2.SetActive(false);
        StartCoroutine(showNumAni());
        FirstSelect4 = false;
        IsFirstDelect = false;
    }
    // Update is called once per frame
    void Update() {

        if (MoveNum != null) {
            MoveNum.GetComponent<RectTransform>().position = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 120, Input.mousePosition.z);

        }
        // A release only does something while a drag started by SetNumToCell is in progress.
        if (Input.GetMouseButtonUp(0)) {
            if (MoveNum != null) {
                // With no cell selected, the number is placed only if it is dropped onto a
                // placeable block; otherwise the image snaps back.
                if (GameManager.manager.SelectedCell == null) {
                    if (RayInfo()) {
                        GameManager.manager.AddNumToCell(int.Parse(MoveNum.name));
                        GameData.isPromat = false;
                        numAni = MoveNum.GetComponent<Animation>();
                        numAni.Play("NumCreatAni");
                        MoveNum = null;
                    }
                    else {
                        SetMoveNumIsNull();
                    }
                }
                else {
                    // Example: a release 150 units from where the image was picked up counts as a
                    // tap and writes nums into the selected cell; at 250 units the drop target
                    // decides instead.
                    if (Vector3.Distance(StartMovePosition, MoveNum.GetComponent<RectTransform>().position) < 200) {
                        GameManager.manager.AddNumToCell(nums);
                        GameData.isPromat = false;
                        SetMoveNumIsNull();
                    }
                    else {
                        if (RayInfo()) {
                            GameManager.manager.AddNumToCell(int.Parse(MoveNum.name));
                            GameData.isPromat = false;
                            numAni = MoveNum.GetComponent<Animation>();
                            numAni.Play("NumCreatAni");
                            MoveNum = null;
                        }
                        else {
                            SetMoveNumIsNull();
                        }
                    }
                }
            }
        }
    }
    public void MouseUpInfo() {
    }
    /// <summary>
    /// Moves the dragged image back to its anchored origin and ends the drag.
    /// </summary>
    private void SetMoveNumIsNull() {
        MoveNum.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        MoveNum = null;
    }
    /// <summary>
    /// Waits one second of real time, which Time.timeScale does not affect, then activates the keys
    /// one by one 0.2 s apart; with nine keys the last one appears about 2.6 s after enabling.
    /// </summary>
    IEnumerator showNumAni() {
        yield return new WaitForSecondsRealtime(1.0f);
        for (int i = 0; i < Num.Length; i++) {
            Num[i].SetActive(true);
            numAni = Num[i].transform.GetChild(0).GetComponent<Animation>();
            numAni.Play("NumCreatAni");
            yield return new WaitForSecondsRealtime(0.2f);
        }
        yield return null;
    }

    /// <summary>
    /// Casts 10 units along +z from the dragged image; it succeeds only on an object tagged
    /// BlockGround whose GroundBlock has BlockIsCanPlace, and it sets SelectedCell before returning
    /// true, which the following AddNumToCell relies on.
    /// </summary>
    public bool RayInfo() {
        Physics.Raycast(MoveNum.transform.position, Vector3.forward, out hit, 10f);
        if (hit.transform == null) {
            return false;
        }
        Debug.Log("返回信息" + hit.transform.name);
        if (hit.transform.tag == "BlockGround") {//必须为正方形地板，范围触发
            if (hit.transform.GetComponent<GroundBlock>().BlockIsCanPlace) {
                GameManager.manager.SelectedCell = hit.transform.GetComponent<GroundBlock>();
                return true;
            }
            else
                return false;
        }
        else
            return false;
    }


    /// <summary>
    /// In guiding mode the number is written immediately and tutorial steps advance (3 sends step
    /// 2; 2 sends step 6 the first time and 8 after that). Otherwise the last highlight colour is
    /// restored and a drag begins, to be completed on release in Update.
    /// </summary>
    public void SetNumToCell(int num) {
        nums = num;
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);

        if (GameData.IsGuidingMode) {
            if (num == 3) {
                UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().confirmBtnOnClick(2);
            }
            else if (num == 2) {
                if (!FirstSelect4) {
                    UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().confirmBtnOnClick(6);
                    FirstSelect4 = true;
                }
                else {
                    UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().confirmBtnOnClick(8);
                }
            }
            GameManager.manager.AddNumToCell(num);
        }
        else {
            GameManager.manager.ReturnLastColor();
            // num must be between 1 and Num.Length or the index is out of range.
            MoveNum = Num[num - 1].transform.GetChild(0).gameObject;
            StartMovePosition = MoveNum.GetComponent<RectTransform>().position;
        }
    }
    /// <summary>
    /// In guiding mode the first delete sends step 10 and later ones step 11; the highlight colour
    /// is restored before the cell is cleared.
    /// </summary>
    public void DeleteThisNum() {
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
        if (GameData.IsGuidingMode) {
            if (!IsFirstDelect) {
                UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().confirmBtnOnClick(10);
                IsFirstDelect = true;
            }
            else {
                UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().confirmBtnOnClick(11);
            }
        }
        GameManager.manager.ReturnLastColor();
        GameManager.manager.ClearNumToCell();
    }
    /// <summary>
    /// Switching to pencil sends guiding step 5, and switching back to pen sends step 7.
    /// </summary>
    public void UpdateOperaMode() {
        SourceBase.source.PlaySound(SourceBase.source.MenuClick);
        if (GameData.operationMode == OperationMode.pen) {
            if (GameData.IsGuidingMode) {
                UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().confirmBtnOnClick(5);
            }
            GameData.operationMode = OperationMode.pencil;
            Sign1.SetActive(false);
            Sign2.SetActive(true);
        }
        else {
            if (GameData.IsGuidingMode) {
                UIManager.manager.GuidingPanel.GetComponent<GuidingPanel>().confirmBtnOnClick(7);
            }
            GameData.operationMode = OperationMode.pen;
            Sign1.SetActive(true);
            Sign2.SetActive(false);
        }
    }
}
