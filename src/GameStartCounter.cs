/*
 * Runs the pre-game countdown: StartCounting shows this object with its child sprites hidden, then
 * after 0.1 seconds plays the countdown music and this object's own Animation. Each Show method
 * reveals one named child sprite and plays that child's animation. CountingDone hides the counter
 * and starts the game. Manager events stop the counter on a maze restart, and freeze or resume it
 * while the pause screen is shown.
 */
using UnityEngine;
using RunForMoney;
using SyreVik.Util;

public class GameStartCounter : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Handlers are registered against this component, which is how OnDestroy removes the same
		// three.
		GameManager.Instance.RegisterEvent( GameEvent.MAZE_RESTART, this, Stop);
        GameManager.Instance.RegisterEvent( GameEvent.PAUSE_SHOW, this, Pause);
        GameManager.Instance.RegisterEvent( GameEvent.PAUSE_HIDE, this, Resume);
	}
	
    void OnDestroy()
    {
		GameManager.Instance.UnRegisterEvent( GameEvent.MAZE_RESTART, this);
        GameManager.Instance.UnRegisterEvent( GameEvent.PAUSE_SHOW, this);
        GameManager.Instance.UnRegisterEvent( GameEvent.PAUSE_HIDE, this);
    }

    private void Resume()
    {
        // Only the states of this object's own Animation are changed, so a number animation
        // already playing on a child keeps running.
        foreach( AnimationState anim in animation)
        {
            anim.speed = 1;
        }
    }    
    private void Pause()
    {
        foreach( AnimationState anim in animation)
        {
            anim.speed = 0;
        }
    }

    /// <summary>
    /// Shared by the restart handler and CountingDone; deactivating the object hides every number
    /// sprite at once.
    /// </summary>
    private void Stop()
    {
        gameObject.SetActive( false);
        animation.Stop();
        animation.enabled = false;
    }

    public void StartCounting()
	{
		gameObject.SetActive( true);
		
		// Hides numbers left visible by an earlier run; each Show method turns its own sprite back
		// on.
		foreach( UISprite sprite in GetComponentsInChildren<UISprite>())
		{
			sprite.enabled = false;
		}
		
		// The music and the animation begin 0.1 seconds after activation rather than in this
		// frame.
		AlarmTimer.GetTimer( gameObject).StartTimer( 0.1f, () =>
        {
            AudioPlayer.Instance.PlayMusic( "countdown", false);
            animation.enabled = true;
			animation.Play();
		});
		
	}
	
	private void Show1()
	{
		// FindChild returns null when no child has this name, so renaming a child makes this line
		// throw.
		Animation target = transform.FindChild("number01").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void Show2()
	{
		Animation target = transform.FindChild("number02").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void Show3()
	{
		Animation target = transform.FindChild("number03").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void Show4()
	{
		Animation target = transform.FindChild("number04").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void Show5()
	{
		Animation target = transform.FindChild("number05").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void Show6()
	{
		Animation target = transform.FindChild("number06").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void Show7()
	{
		Animation target = transform.FindChild("number07").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void Show8()
	{
		Animation target = transform.FindChild("number08").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void Show9()
	{
		Animation target = transform.FindChild("number09").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void Show10()
	{
		Animation target = transform.FindChild("number10").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}
	
	private void ShowStart()
	{
		Animation target = transform.FindChild("number_start").animation;
		target.GetComponent<UISprite>().enabled = true;
		target.enabled = true;
		target.Play();
	}	
	
	/// <summary>
	/// Stop runs before GameStart, so the counter is already hidden when the game begins.
	/// </summary>
	private void CountingDone() {
        Stop();
		GameManager.Instance.GameStart();
	}
}
