/*
 * Drives one unit's visuals as steps that finish through a callback: a timed move, an attack or
 * death animation, and instant hit or idle states. SetTrigger plays each named Animator state on
 * layer 0 from its start. MoveTo and the Play methods store one shared onComplete callback, so a
 * new step replaces any pending one. Update invokes it when the move time elapses or the animation
 * reaches 90 percent. MoveTo measures from originPosition, which SetOriginPosition sets.
 */
using System;
using UnityEngine;

public class NBattleUnit : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private Animator _attackEffect;

    [SerializeField]
    public GameObject moveLine;
    [SerializeField]
    public GameObject attackLine;
    
    [SerializeField]
    private ParticleSystem _attackParticle;

    public Animator animator
    {
        get { return _animator; }
        set { _animator = value; }
    }

    public Animator attackEffect
    {
        get { return _attackEffect; }
        set { _attackEffect = value; }
    }

    public ParticleSystem attackParticle
    {
        get { return _attackParticle; }
        set { _attackParticle = value; }
    }

    private Animation animationClip;

    /// <summary>
    /// These are Animator state names passed to Play, not trigger parameters.
    /// </summary>
    private const string IdleTrigger = "stand";
    private const string MoveTrigger = "move";
    private const string AttackTrigger = "attack";
    private const string TakeDamageTrigger = "takedamage";
    private const string DieTrigger = "die";

    private bool isMoving;
    private bool isAnimat;
    
    private float moveTime;
    private float animatTime;
    private float delta;

    public void Awake()
    {
        // Resets to the stand state, hides the attack effect and stops its particles before both
        // lines are hidden; moveLine is shown again only during a timed move.
        Stop();
        moveLine.SetActive(false);
        attackLine.SetActive(false);
    }

    /// <summary>
    /// Movement timing uses Time.deltaTime, so this speed changes only animations, not how long a
    /// MoveTo takes.
    /// </summary>
    public void DoSetAnimatorSpeed(float speed)
    {
        if(animator)
            animator.speed = speed;
        if(_attackEffect)
            _attackEffect.speed = speed;
    }

    private Vector3 endPosition;
    private Vector3 startPosition;
    private Action onComplete;
    private Vector3 originPosition;

    public void SetOriginPosition(Vector3 location)
    {
        originPosition = location;
        transform.position = location;
    }

    public void MoveTo(float distance, float time, Action complete)
    {
        // The target is distance along the current facing from originPosition, not from the
        // present position, so repeated calls with the same distance and facing go to the same
        // point.
        var location = originPosition + transform.forward.normalized * distance;
        // Closer than 0.001 units counts as already there: the callback runs at once and no state
        // changes.
        if (Mathf.FloorToInt(Vector3.Distance(location, transform.position) * 1000) == 0)
        {
            complete?.Invoke();
            return;
        }
        moveTime = time;
        onComplete = complete;
        // A time of zero or less teleports and completes immediately.
        isMoving = time > 0;
        delta = 0;
        if (isMoving)
        {
            moveLine.SetActive(true);
            startPosition = transform.position;
            endPosition = location;
            
            SetTrigger(MoveTrigger);
        }
        else
        {
            transform.position = location;
            complete?.Invoke();
        }
    }

    public void Stop()
    {
        SetTrigger(IdleTrigger);
        if(_attackEffect)
            _attackEffect.gameObject.SetActive(false);
        if(_attackParticle)
            _attackParticle.Stop();
    }

    public void PlayAttack(float t, Action complete)
    {
        // delta is also the move timer, but the attack state cancels any move in progress through
        // SetTrigger.
        delta = 0;
        isAnimat = true;
        onComplete = complete;
        SetTrigger(AttackTrigger);
        if (_attackEffect)
        {
            _attackEffect.gameObject.SetActive(true);
            _attackEffect.Play(AttackTrigger, 0, 0);
        }

        if (_attackParticle)
        {
            _attackParticle.Play();
        }
    }
    
    public void PlayDie(float t, Action complete)
    {
        delta = 0;
        isAnimat = true;
        animatTime = t;
        onComplete = complete;
        SetTrigger(DieTrigger);
    }

    public void TakeDamage()
    {
        SetTrigger(TakeDamageTrigger);
    }

    private string currentTrigger = "";

    private void Update()
    {
        if (isMoving)
        {
            // Lerp by elapsed fraction: with moveTime 2, after 0.5 seconds the unit is a quarter
            // of the way.
            delta += Time.deltaTime;
            if (delta >= moveTime)
            {
                transform.position = endPosition;
                isMoving = false;
                moveLine.SetActive(false);
                onComplete?.Invoke();
            }
            else
            {
                transform.position = Vector3.Lerp(startPosition, endPosition, delta / moveTime);
            }
        }

        if (isAnimat)
        {
            delta += Time.deltaTime;
            // Without an Animator, the step completes at once.
            if (!animator)
            {
                isAnimat = false;
                onComplete?.Invoke();
                return;
            }
            var info = animator.GetCurrentAnimatorStateInfo(0);
            var clipInfo = animator.GetCurrentAnimatorClipInfo(0);
            var clipName = clipInfo.Length > 0 ? clipInfo[0].clip.name : string.Empty;
            // Completion needs at least 0.1 seconds elapsed and the layer-0 state past 0.9
            // normalized time. The state info can still describe the previous state right after
            // Play, and the delay keeps that state from ending the step early.
            if (delta > 0.1 && info.normalizedTime >= 0.9)
            {
                isAnimat = false;
                onComplete?.Invoke();
            }
        }
    }

    private void SetTrigger(string trigger)
    {
        currentTrigger = trigger;
        if (animator)
        {
            animator?.Play(trigger, 0, 0);
        }

        // Any state other than move ends a move in progress without invoking its callback.
        if (trigger != MoveTrigger)
        {
            isMoving = false;
        }
    }
}
