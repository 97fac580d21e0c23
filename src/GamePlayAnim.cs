/*
 * Public hooks that forward to other singletons: an occasional video ad, case and tutorial screen
 * state, and a stage change.
 */
using UnityEngine;

public class GamePlayAnim : MonoBehaviour
{
    public static GamePlayAnim instance {get;set;}
	// Use this for initialization
	void Start ()
    {
        instance = this;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void LoseGames()
    {
        // Shows the video only when the counter reaches 4 or more, then resets it to 0.
        if(MenuManager.instance.ReklamaType > 3)
        {
            AdManager.Instance.ShowVideo();
            MenuManager.instance.ReklamaType = 0;
        }
    }
    public void OpenEndCase()
    {
        MenuManager.instance.KnopkaCaseClose.SetActive(true);
    }
    public void EndCase()
    {
        MenuManager.instance.openC = false;
    }
    public void TutorsEnd()
    {
        PlayerSaves.instance.sv.Tutor = true;
        MenuManager.instance.MenuTutors.SetActive(false);
        MenuManager.instance.GameplayMenuAnim.SetBool("StartGame",true);
    }
    public void ChangeStage()
    {
        ChangerColor.instance.Stages = 4;
        // Re-bases Control's stored rotation on the Kubic's current one, so the next roll composes
        // from it.
        Control.instance.originalPos = MenuManager.instance.Kubic.transform.rotation;
    }

}
