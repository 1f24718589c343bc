using UnityEngine;

public class AlarmClock : Microgame
{
    public KeyCode snoozeKey;
    public Transform asleepTime;
    public Transform alarmTime;
    //the transform with the three dots that play between ticks
    public Transform alarmDots;

    //how many ticks you need to hear
    private int tickAnswer;
    //how many ticks have you heard so far
    private int currentTicks;

    public float tickLength;
    private float timer;
    //how long you have to hit the snooze after the alarm starts
    public float alarmTimeout = 2f;
    private float alarmTimer;
    //how long should the dots on the alarm time thing be enabled for
    public float dotDuration = 0.5f;

    private bool alarmGoing;

    public int minTicks = 3;
    public int maxTicks = 7;

    private void Start()
    {
        //reset timers and number of ticks heard
        timer = tickLength;
        alarmTimer = alarmTimeout;
        currentTicks = 0;

        asleepTime.gameObject.SetActive(true);
        alarmTime.gameObject.SetActive(false);

        // Integer Random.Range excludes the max, so tickAnswer is minTicks to maxTicks - 1, e.g. 3
        // to 6 with the defaults.
        tickAnswer = Random.Range(minTicks, maxTicks);
    }

    private void Update()
    {
        // timer counts down from tickLength, so the dots show for the first part of each tick.
        // They freeze in their last state once the alarm starts.
        alarmDots.gameObject.SetActive(timer > dotDuration);
        

        // Snooze is read before this frame's tick, so a press on the frame the alarm starts still
        // counts as too early.
        if (Input.GetKeyDown(snoozeKey))
        {
            if (alarmGoing)
            {
                //you hit snooze during the alarm, you win
                Win();
            }
            else
            {
                //you hit snooze too early, you lose
                Lose();
            }
        }

        if (!alarmGoing)
        {
            //tick timers and ticks
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = tickLength;
                currentTicks++;
                // The alarm starts on the tickAnswer-th tick. After that, timer is no longer
                // decremented.
                alarmGoing = currentTicks >= tickAnswer;

                asleepTime.gameObject.SetActive(!alarmGoing);
                alarmTime.gameObject.SetActive(alarmGoing);
            }
        }
        else
        {
            //tick down the alarmTimer
            alarmTimer -= Time.deltaTime;
            if(alarmTimer <= 0)
            {
                //if you havent yet, you lost
                Lose();
            }
        }
    }
}
