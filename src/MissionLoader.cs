/*
 * Acts as a mission start point in the world. Start reads the saved progress for its mission type.
 * When an object tagged Player enters its trigger, it hides its mesh, shows Don and the objective
 * panel, types the objective for the current level and saves that level as CarLevelID. The accept
 * button appears three seconds later, and leaving the trigger reverses all of this and cancels the
 * pending button. Accepting calls LoadLevel, which records the chosen mission type and loads
 * levelName synchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MissionLoader : MonoBehaviour {

    /// <summary>
    /// The progress count is read once in Start, so saves made while this scene runs are not seen
    /// until it loads again.
    /// </summary>
    int levelCounter;
    public GameObject Don;
    MeshRenderer meshRenderer;
    public enum MissionsType
    {
        missionL, missionS
    }
    /// <summary>
    /// missionL reads progress from LevelNum1 and missionS from LevelNum2. LoadLevel writes the
    /// matching MissionL or MissionS flag.
    /// </summary>
    public MissionsType mission;

    public GameObject panel;
    public TextTyper objectiveTextTyper;
    public GameObject acceptButton;
    public string levelName;

    string whatPrefs;
    [Header("Objectives")]
    [Space(2)]
    public string[] objectives;
    [Header("Loading")]
    [Space(2)]
    AsyncOperation ao;
    public GameObject loading;
    public Image loadingRadial;
    public Text loadingText;
    // Use this for initialization
    void Start ()
    {
        // Cached for the trigger handlers, which hide this mesh while the panel is open and show
        // it again on exit.
        meshRenderer = GetComponent<MeshRenderer>();
        
        panel.SetActive(false);
        acceptButton.SetActive(false);
        if (mission == MissionsType.missionL)
        {
           levelCounter = PlayerPrefs.GetInt("LevelNum1");
        }
        else if (mission == MissionsType.missionS)
        {
            levelCounter = PlayerPrefs.GetInt("LevelNum2");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            GameStateManager.instance.fadeImg.SetActive(true);
            Don.SetActive(true);
            meshRenderer.enabled = false;
            
            // Counters 0 and 1 both map to the first level. Each later branch uses the counter
            // minus one, so counter 4 types objectives[3] and saves CarLevelID 3. Counters above
            // 10 open no panel, and counters 1 to 10 need ten objectives.
            if (levelCounter == 0 || levelCounter == 1)
            {
                //Level 1
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[0]);
                PlayerPrefs.SetInt("CarLevelID", 0);
                Invoke("ActiveButton", 3f);
                
            }
            else if (levelCounter == 2)
            {
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[levelCounter - 1]);
                PlayerPrefs.SetInt("CarLevelID", 1);
                Invoke("ActiveButton", 3f);
            }
            else if (levelCounter == 3)
            {
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[levelCounter - 1]);
                PlayerPrefs.SetInt("CarLevelID", 2);
                Invoke("ActiveButton", 3f);
            }
            else if (levelCounter == 4)
            {
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[levelCounter - 1]);
                PlayerPrefs.SetInt("CarLevelID", 3);
                Invoke("ActiveButton", 3f);
            }
            else if (levelCounter == 5)
            {
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[levelCounter - 1]);
                PlayerPrefs.SetInt("CarLevelID", 4);
                Invoke("ActiveButton", 3f);
            }
            else if (levelCounter == 6)
            {
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[levelCounter - 1]);
                PlayerPrefs.SetInt("CarLevelID", 5);
                Invoke("ActiveButton", 3f);
            }
            else if (levelCounter == 7)
            {
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[levelCounter - 1]);
                PlayerPrefs.SetInt("CarLevelID", 6);
                Invoke("ActiveButton", 3f);
            }
            else if (levelCounter == 8)
            {
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[levelCounter - 1]);
                PlayerPrefs.SetInt("CarLevelID", 7);
                Invoke("ActiveButton", 3f);
            }
            else if (levelCounter == 9)
            {
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[levelCounter - 1]);
                PlayerPrefs.SetInt("CarLevelID", 8);
                Invoke("ActiveButton", 3f);
            }
            else if (levelCounter == 10)
            {
                panel.SetActive(true);
                objectiveTextTyper.StartTexting(objectives[levelCounter - 1]);
                PlayerPrefs.SetInt("CarLevelID", 9);
                Invoke("ActiveButton", 3f);
            }

        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            GameStateManager.instance.fadeImg.SetActive(true);
            Don.SetActive(false);
            meshRenderer.enabled = true;
            // Cancels the pending ActiveButton, so the accept button does not appear after the
            // player has left.
            CancelInvoke();
            panel.SetActive(false);
            acceptButton.SetActive(false);
        }
    }
    /// <summary>
    /// Afterwards exactly one of MissionL and MissionS is 1, which tells the loaded scene which
    /// mission was picked.
    /// </summary>
    public void LoadLevel()
    {
        if (mission == MissionsType.missionL)
        {
            PlayerPrefs.SetInt("MissionL", 1);
            PlayerPrefs.SetInt("MissionS", 0);
        }
        else if (mission == MissionsType.missionS)
        {
            PlayerPrefs.SetInt("MissionS", 1);
            PlayerPrefs.SetInt("MissionL", 0);
        }
        loading.SetActive(true);
        SceneManager.LoadScene(levelName);
    }

    void ActiveButton()
    {
        acceptButton.SetActive(true);
    }

    /// <summary>
    /// Fills the radial bar and the label from progress; at 0.9 it forces both to full and allows
    /// activation.
    /// </summary>
    IEnumerator LoadTheLevel(int a)
    {
        ao = SceneManager.LoadSceneAsync(a);


        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = ((int)(ao.progress * 100)) + "%";
            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1;
                loadingText.text = "100%";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }


    /// <summary>
    /// Updates only the label: progress 0.37 shows "37%". At 0.9 the label reads 100% and
    /// activation is allowed.
    /// </summary>
    IEnumerator LoadTheLevel(string a)
    {
        ao = SceneManager.LoadSceneAsync(a);

        while (!ao.isDone)
        {
            loadingText.text = ((int)(ao.progress * 100)) + "%";
            if (ao.progress == 0.9f)
            {
                loadingText.text = "100%";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
