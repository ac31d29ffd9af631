/*
 * Physics-step countdown component. StartTimer records the current time and a duration;
 * FixedUpdate then reports the elapsed time to an optional tick callback each step and, once the
 * duration has passed, stops itself and calls the time-up callback. GetTimer reuses an existing
 * component, so every caller on one GameObject shares one timer, and a later StartTimer replaces
 * the earlier duration and callbacks.
 */
using UnityEngine;

namespace SyreVik.Util
{
    public class AlarmTimer : MonoBehaviour
    {
        public delegate void TimeTickCallback(float time, float totalTime);
        public delegate void TimeUpCallback();

        public bool IsEnabled { get; private set; }
        private TimeUpCallback mTimeUpCallback;
        private TimeTickCallback mTimeTickCallback;

        private float mStartTime;
        private float mAlarmTime;

        //-------------------------------------------------------------------------
        // MonoBehaviour
        //-------------------------------------------------------------------------
        private void Awake()
        {
            IsEnabled = false;
        }
        
        //-------------------------------------------------------------------------
        // Public Process
        //-------------------------------------------------------------------------
        public static AlarmTimer GetTimer(GameObject obj)
        {
            AlarmTimer comp = obj.GetComponent<AlarmTimer>();
            if(comp == null)
            {
                comp = obj.AddComponent<AlarmTimer>();
            }
            return comp;
        }
        
        public void StartTimer(float time,TimeUpCallback callback)
        {
            StartTimer(time,callback,null);
        }
        
        public void StartTimer(float time,TimeUpCallback timeupCB,TimeTickCallback tickCB)
        {
            IsEnabled = true;
            mStartTime = Time.time;
            mAlarmTime = time;
            mTimeTickCallback = tickCB;
            mTimeUpCallback = timeupCB;
        }
        
    	public void StopTimer()
    	{
    		IsEnabled = false;
    	}
        
    	private void FixedUpdate()
    	{
            if(!IsEnabled)
            {
                return;
            }

            if(mTimeTickCallback != null)
            {
                mTimeTickCallback(Time.time - mStartTime,mAlarmTime);
            }

    		// With StartTimer(2) at time 10, the first step at or past time 12 fires, and a
    		// duration of 0 fires on the first step. The tick callback has already run for that
    		// step, with the elapsed time at or above the total.
    		if(Time.time-mStartTime >= mAlarmTime)
    		{
    			// Stopping before the callback lets the callback start the timer again without
    			// that restart being undone.
    			StopTimer();
                
                if(mTimeUpCallback != null)
                {
                    mTimeUpCallback();
                }
    		}
    	}
    }
}
