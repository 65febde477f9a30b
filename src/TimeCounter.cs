/*
 * Shows a timer as text on a Text, TextMesh or TMP_Text component. In countdown mode, an end time
 * in local Unix milliseconds is set, either from a duration or from a server time passed through
 * GameConnection. It counts down the remaining whole seconds, calls tickAction with the elapsed
 * fraction, and calls doneAction at zero. In count-up mode (StartWith), it shows the whole seconds
 * elapsed since a timestamp, measured against GameConnection's server milliseconds. Update ticks
 * every frame while _timeStamp is positive. updateTick draws only when the second value changes.
 * formatString turns seconds into text by countertype, and _settxt writes it to the component
 * chosen by textType.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Network;

public class TimeCounter : MonoBehaviour
{
    public enum TextType
    {
        UIText,
        TextMesh,
        TMP
    }

    public enum TimerType
    {
        SECONDS = 0,
        MINUTE,
        HOUR,
        MSECOND,
        HMINUTE,
        HMSECOND,
        Auto
    }

    public TextType textType;
    public TimerType countertype;

    /// <summary>
    /// Placeholders beyond the arguments that countertype passes make string.Format throw; the
    /// default turns 5 into "05s".
    /// </summary>
    [SerializeField]
    public string format = "{0:D2}s";

    [SerializeField]
    private Text _uiText;

    private TextMesh _textMesh;

    private TMP_Text _TMPText;

    public Text UIText
    {
        get
        {
            if (_uiText == null)
            {
                _uiText = GetComponent<Text>();
            }
            return _uiText;
        }
    }

    public TextMesh TextMesh
    {
        get
        {
            if (_textMesh == null)
            {
                _textMesh = GetComponent<TextMesh>();
            }
            return _textMesh;
        }
    }

    public TMP_Text TMPText
    {
        get
        {
            if (_TMPText == null)
            {
                _TMPText = GetComponent<TMP_Text>();
            }
            return _TMPText;
        }
    }

    // 总的计时数
    public int TotalSeconds { get; set; }

    public System.Action doneAction;

    public System.Action<float> tickAction;

    /// <summary>
    /// Last second value drawn; -1 forces the next countdown tick to draw and report.
    /// </summary>
    private long _counter;

    /// <summary>
    /// True counts down to _timeStamp; false counts up from it.
    /// </summary>
    private bool _bCountDown = false;

    /// <summary>
    /// Milliseconds; 0 stops Update from ticking.
    /// </summary>
    private long _timeStamp = 0;

    public long Remain
    {
        get { return this._counter; }
        set
        {
            SetRemainSeconds(value);
        }
    }

    public float Progress
    {
        get
        {
            // Elapsed fraction, e.g. total 60 with 15 left gives 0.75; when TotalSeconds is 0 the
            // float division gives infinity or NaN.
            return 1f - (float)_counter / TotalSeconds;
        }
    }

    public void SetRemainSeconds(long second)
    {
        // Local Unix milliseconds now, plus the duration, give the absolute end time.
        var endtime = DateTimeOffset.Now.ToUnixTimeMilliseconds() + (second * 1000);
        SetEndTime(endtime);
    }

    public void SetRemainMilSeconds(long milSecond)
    {
        var endtime = DateTimeOffset.Now.ToUnixTimeMilliseconds() + milSecond;
        SetEndTime(endtime);
    }

    public void SetEndMilSecond(long endtime)
    {
        endtime = GameConnection.Instance().ConvertToLocal(endtime);
        SetEndTime(endtime);
    }

    public void SetEndSeconds(long endtime)
    {
        // Seconds are scaled to milliseconds before ConvertToLocal, as in SetEndMilSecond.
        endtime = GameConnection.Instance().ConvertToLocal(endtime * 1000);
        SetEndTime(endtime);
    }

    private void SetEndTime(long endtime)
    {
        this._timeStamp = endtime;//毫秒

        // 先将上次的计数清空
        this._counter = -1;
        // Time left rounds up to whole seconds: 2500 ms left gives 3, and an end time already past
        // gives TotalSeconds 0.
        int secondDiff = (int)Math.Ceiling((_timeStamp - DateTimeOffset.Now.ToUnixTimeMilliseconds()) / 1000.0);//秒
        this.TotalSeconds = secondDiff < 0 ? 0 : secondDiff;

        this._bCountDown = true;
        // Ticks at once so the first value shows without waiting for Update.
        this.updateTick();
    }

    // 开始计数
    public void StartWith(long timeStamp)
    {
        // Count-up mode; the timestamp is compared against GameConnection's server milliseconds,
        // not the local clock.
        this._timeStamp = timeStamp;
        this._bCountDown = false;
        this.updateTick();
    }

    public void StopWithRemian(int number)
    {
        this._bCountDown = true;
        // Clearing the timestamp stops Update, so the number given stays on screen.
        this._timeStamp = 0;
        this.formatString(number);
    }

    public void StopWithString(string str)
    {
        this._bCountDown = true;
        this._timeStamp = 0;
        this._settxt(str);
    }

    private void OnDestroy()
    {
        this.doneAction = null;
        this.tickAction = null;
    }

    private void OnEnable()
    {
        // Ticks once on enable, so the text catches up on time that passed while the object was
        // disabled.
        this.Update();
    }

    private void Update()
    {
        if (this._timeStamp > 0)
        {
            this.updateTick();
        }
    }
    private void updateTick()
    {
        if (this._bCountDown)
        {
            var tick = (long)Math.Ceiling((_timeStamp - DateTimeOffset.Now.ToUnixTimeMilliseconds()) / 1000.0);//秒

            if (tick != _counter || _counter < 0)
            {
                this._counter = tick < 0 ? 0 : tick;

                // With TotalSeconds 0 and _counter 0 this is 0/0, so tickAction gets NaN.
                var progress = (float)_counter / this.TotalSeconds;

                if (tickAction != null) tickAction(1 - progress);

                this.formatString(_counter);

                // At zero the timestamp is cleared, so doneAction runs once and Update stops
                // ticking.
                if (tick <= 0)
                {
                    _timeStamp = 0;
                    if (doneAction != null)
                    {
                        doneAction();
                    }
                }
            }
        }
        else
        {
            // Elapsed time rounds down, so 4999 ms shows 4.
            var tick = (long)Math.Floor((GameConnection.Instance().GetServerMillSeconds() - _timeStamp) / 1000.0);//秒

            if (tick != _counter)
            {
                this._counter = tick;
                this.formatString(_counter);
            }
        }

    }

    private void formatString(long tick)
    {
        // Negative values show as 0.
        tick = tick < 0 ? 0 : tick;
        switch (countertype)
        {
            case TimerType.MINUTE:
                {
                    // Whole minutes only, so 119 shows 1.
                    var minute = (long)Math.Floor(tick / 60.0);
                    _setstring(this.format, minute);
                    break;
                }
            case TimerType.HOUR:
                {
                    // Whole hours only, so 7199 shows 1.
                    var hour = (long)Math.Floor(tick / 3600.0);
                    _setstring(this.format, hour);
                    break;
                }
            case TimerType.MSECOND:
                {
                    // Example: 125 gives 2 minutes and 5 seconds.
                    var minute = (long)Math.Floor(tick / 60.0);
                    var second = tick % 60;
                    _setstring(this.format, minute, second);
                    break;
                }
            case TimerType.HMINUTE:
                {
                    var hour = (long)Math.Floor(tick / 3600.0);
                    // Example: 3725 gives 1 hour and 2 minutes.
                    var minute = (tick / 60) % 60;
                    _setstring(this.format, hour, minute);
                    break;
                }
            case TimerType.HMSECOND:
                {
                    // 3725 gives hour 1, min 2 and second 5.
                    var hour = (long)Math.Floor(tick / 3600.0);
                    var min = (tick / 60) % 60;
                    var second = tick % 60;
                    _setstring(this.format, hour, min, second);
                    break;
                }
            case TimerType.Auto:
                {
                    // This case ignores format. At an hour or more it shows total hours, so 90000
                    // s gives "25:00:00"; below an hour, 125 gives "02:05".
                    var ts = TimeSpan.FromSeconds(tick);
                    if (ts.TotalHours >= 1)
                    {
                        _setstring("{0:D2}:{1:D2}:{2:D2}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
                    }
                    else
                    {
                        _setstring("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
                    }
                    break;
                }
            // SECONDS and any other value fall here and show the raw seconds.
            default:
                _setstring(this.format, tick);
                return;
        }
    }

    private void _setstring(string fmt, params object[] args)
    {
        var txt = string.Format(fmt, args);
        _settxt(txt);
    }

    private void _settxt(string txt)
    {
        // If the component for textType is missing, nothing is written.
        switch (textType)
        {
            case TextType.UIText:
                {
                    var uiText = UIText;
                    if (uiText)
                    {
                        uiText.text = txt;
                    }
                    break;
                }
            case TextType.TextMesh:
                {
                    var textMesh = TextMesh;
                    if (textMesh)
                    {
                        textMesh.text = txt;
                    }
                    break;
                }
            case TextType.TMP:
                {
                    var tMPText = TMPText;
                    if (tMPText)
                    {
                        tMPText.text = txt;
                    }
                    break;
                }
        }
    }
}
