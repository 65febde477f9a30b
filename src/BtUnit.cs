/*
 * Runs one soldier: periodic AI decisions, simulated hits in flight, rout and death. Update
 * resolves in-flight hits first, then stops early for dead or routed units. Otherwise, on a timer
 * restarted after each decision, DoNext asks BattleScene.GetTarget for the nearest enemy and walks
 * or runs toward it; with the target in range an attack clip starts and a hit is queued. A hit
 * travels 50 units per second over the distance measured at firing, then subtracts AP from the
 * target's HP, floored at 0, which BattleScene reads to call Die.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BtUnit : MonoBehaviour
{
    /// <summary>
    /// Reassigned by DoNext on each decision tick. Queued hits land on whichever unit this holds
    /// when they arrive.
    /// </summary>
    public BtUnit target;
    public BattleScene scene;
    public bool run = false;
    public int playerID;
    /// <summary>
    /// UpdateTime counts up toward NextUpdateTime. Once it passes, a decision runs and
    /// NextUpdateTime becomes the attack clip's length or 1 second.
    /// </summary>
    public float NextUpdateTime;
    public float UpdateTime;
    public bool fall;
    public bool die;
    /// <summary>
    /// Distance under which the unit stops and attacks; BattleScene sets archers to 50.
    /// </summary>
    public float range = 2.5f;
    public int HP = 10;
    public int AP = 2;
    /// <summary>
    /// Parallel lists, one entry per hit in flight: attackPath holds the distance still to cover,
    /// attackTargets the target position when fired, and bullets the arrow object when arrow is
    /// set. Their indices have to stay aligned.
    /// </summary>
    List<float> attackPath = new List<float>();
    List<Vector3> attackTargets = new List<Vector3>();
    /// <summary>
    /// Seconds since Die; drives sinking after 2 seconds and CanDestroy after 5.
    /// </summary>
    float deathTime;
    public GameObject arrow;
    List<GameObject> bullets = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        // A random first delay of up to 0.5 seconds spreads the many units' first decisions across
        // frames.
        NextUpdateTime = Random.Range(0f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if (!scene.go)
        {
            return;
        }
        for (int i = 0;i<attackPath.Count;i++)
        {
            // far is measured from the shooter's current position, so the fraction attackPath/far
            // runs from about 1 at firing to 0 at impact.
            float far = Vector3.Distance(attackTargets[i], this.transform.position);
            attackPath[i] -= 50*Time.deltaTime;
            if (arrow)
            {
                // The arrow sits at that fraction between the target point and the shooter, raised
                // on an arc with peak 5 at mid-flight and 0 at both ends. At fraction 0.75: 0.25*2
                // = 0.5, 0.5^1.7 ≈ 0.31, so the height is about 3.5.
                Vector3 lerp = Vector3.Lerp(attackTargets[i], this.transform.position, attackPath[i] / far);
                float high= (1 - Mathf.Pow(Mathf.Abs(attackPath[i] / far - 0.5f) * 2, 1.7f)) * 5;
                lerp.y += high;
                bullets[i].transform.position = lerp;
                // A second point 0.1 further along the flight, clamped at the target, gives the
                // direction for the arrow's rotation, which is then turned -90 degrees about Y.
                float far2 = Mathf.Max(attackPath[i] / far - 0.1f, 0);
                Vector3 lerp2 = Vector3.Lerp(attackTargets[i], this.transform.position, far2);
                float high2 = (1 - Mathf.Pow(Mathf.Abs(far2 - 0.5f) * 2, 1.7f)) * 5;
                lerp2.y += high2;
                bullets[i].transform.rotation = Quaternion.LookRotation(lerp2-lerp) * Quaternion.AngleAxis(-90, Vector3.up);
            }
            if (attackPath[i]<=0)
            {
                // The floor at 0 matters because BattleScene only lets units whose HP equals
                // exactly 0 die.
                target.HP-=AP;
                if (target.HP<0)
                {
                    target.HP = 0;
                }
                // The parallel lists all drop the same index, and i steps back so the entry
                // shifted into it is not skipped.
                attackPath.RemoveAt(i);
                attackTargets.RemoveAt(i);
                if (arrow)
                {
                    Object.Destroy(bullets[i]);
                    bullets.RemoveAt(i);
                }
                i--;
            }
        }
        // 死亡
        if (die)
        {
            deathTime += Time.deltaTime;
            // After 2 seconds the body sinks 1 unit per second. BattleScene destroys it once
            // CanDestroy passes at 5 seconds, about 3 units down.
            if (deathTime > 2)
            {
                Vector3 vector = this.transform.localPosition;
                vector.y -= (Time.deltaTime);
                this.transform.localPosition = vector;
            }
            // Dead units skip all decision logic; hits already in flight were still resolved
            // above.
            return;
        }
        // 参加战斗
        if (fall)
        {
            // Routed units keep the retreat destination set by Fall and make no decisions.
            return;
        }
        GPUAnimator animator = GetComponentInChildren<GPUAnimator>();
        UpdateTime += Time.deltaTime;
        if (UpdateTime > NextUpdateTime)
        {
            this.DoNext();
            if (animator.CurrentClip != null && animator.CurrentClip.name.Contains("attack"))
            {
                // While attacking, the next decision waits one full attack clip.
                NextUpdateTime = animator.CurrentClip.Length;
            }
            else
            {
                NextUpdateTime = 1;
            }
            UpdateTime = 0;
            if (target)
            {
                float far = Vector3.Distance(target.transform.position, this.transform.position);
                if (far < range)
                {
                    // An attack clip is picked at random among clips whose name contains attack,
                    // and the agent is stopped. Without such clips the current clip keeps playing.
                    List<string> animats = new List<string>();
                    foreach (GPUAnimationClip clip in animator.clips)
                    {
                        if (clip.name.Contains("attack"))
                        {
                            animats.Add(clip.name);
                        }    
                    }
                    if (animats.Count>0)
                    {
                        GetComponent<NavMeshAgent>().isStopped = true;
                        animator.Play(animats[Random.Range(0, animats.Count)], 0);
                    }
                }
                // The hit is queued whenever the current clip is an attack, checked after the
                // range test. Each decision tick during an attack queues one hit carrying the
                // distance measured now.
                if (animator.CurrentClip != null && animator.CurrentClip.name.Contains("attack"))
                {
                    attackPath.Add(far);
                    attackTargets.Add(target.transform.position);
                    this.transform.rotation = Quaternion.LookRotation(target.transform.position - this.transform.position);
                    if (arrow)
                    {
                        GameObject bullet = Object.Instantiate(arrow);
                        Vector3 lerp = (target.transform.position - this.transform.position).normalized;
                        bullet.transform.rotation = Quaternion.LookRotation(lerp) * Quaternion.AngleAxis(-90, Vector3.up);
                        // The arrow is parented under scene.center with local values kept, then
                        // placed at the shooter in world space.
                        bullet.transform.SetParent(scene.center.transform, false);
                        bullet.transform.position = this.transform.position;
                        bullets.Add(bullet);
                    }
                }
            }
            else
            {
                // With no target, pending hits are dropped and their arrows destroyed, leaving the
                // three lists aligned at empty.
                attackPath.Clear();
                attackTargets.Clear();
                if (arrow)
                {
                    foreach (GameObject bullet in bullets)
                    {
                        Object.Destroy(bullet);
                    }
                    bullets.Clear();
                }
            }

        }
    }

    /// <summary>
    /// Re-targets. When the target is beyond range and no attack is under way (the clip is past 70
    /// percent or is not an attack), it restarts the agent toward the target. It then plays a
    /// random run or walk clip chosen by the run flag.
    /// </summary>
    void DoNext()
    {
        if (scene)
        {
            target = scene.GetTarget(this);
            if (target)
            {
                float far = Vector3.Distance(target.transform.position, this.transform.position);
                GPUAnimator animator = GetComponentInChildren<GPUAnimator>();
                // 不在攻击范围 && (攻击结束 || 不是攻击动画)
                if (far > range && (animator.NormalizedTime > 0.7f || animator.CurrentClip == null || !animator.CurrentClip.name.Contains("attack")))
                {
                    NavMeshAgent agent = GetComponent<NavMeshAgent>();
                    agent.isStopped = false;
                    agent.SetDestination(target.transform.position);
                    if (run)
                    {
                        List<string> animats = new List<string>();
                        foreach (GPUAnimationClip clip in animator.clips)
                        {
                            if (clip.name.Contains("run"))
                            {
                                animats.Add(clip.name);
                            }
                        }
                        if (animats.Count > 0)
                        {
                            animator.Play(animats[Random.Range(0, animats.Count)], 0);
                        }
                    }
                    else
                    {
                        List<string> animats = new List<string>();
                        foreach (GPUAnimationClip clip in animator.clips)
                        {
                            if (clip.name.Contains("walk"))
                            {
                                animats.Add(clip.name);
                            }
                        }
                        if (animats.Count > 0)
                        {
                            animator.Play(animats[Random.Range(0, animats.Count)], 0);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 边军阵线崩坏
    /// </summary>
    public void Fall()
    {
        // Dead units are skipped, since Die has already destroyed their NavMeshAgent.
        if (die)
        {
            return;
        }
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        Vector3 finalLocate = this.transform.position;
        // Retreat is 5 units away from the enemy: side 0 starts at positive z, side 1 at negative
        // z.
        if (playerID == 0)
        {
            finalLocate.z += 5;
        }
        else
        {
            finalLocate.z -= 5;
        }
        agent.isStopped = false;
        agent.SetDestination(finalLocate);
        // The destination is renewed on every call, but the speed tripling and the fall clip
        // happen only once, guarded by fall.
        if (fall)
        {
            return;
        }
        fall = true;
        agent.speed *= 3;
        GPUAnimator animator = GetComponentInChildren<GPUAnimator>();
        List<string> animats = new List<string>();
        foreach (GPUAnimationClip clip in animator.clips)
        {
            if (clip.name.Contains("fall"))
            {
                animats.Add(clip.name);
            }
        }
        if (animats.Count > 0)
        {
            animator.Play(animats[Random.Range(0, animats.Count)], Random.Range(0f,1f));
        }
    }

    public void Die()
    {
        if (die)
        {
            return;
        }
        die = true;
        // Removing the agent stops navigation. The die flag then keeps Fall and the decision logic
        // away from the missing component.
        Object.Destroy(GetComponent<NavMeshAgent>());
        GPUAnimator animator = GetComponentInChildren<GPUAnimator>();
        List<string> animats = new List<string>();
        foreach (GPUAnimationClip clip in animator.clips)
        {
            if (clip.name.Contains("die"))
            {
                animats.Add(clip.name);
            }
        }
        if (animats.Count > 0)
        {
            animator.Play(animats[Random.Range(0, animats.Count)], 0);
        }
    }

    public bool CanDestroy()
    {
        // deathTime only grows in Update while die is set, so this is false for living units.
        return deathTime > 5;
    }
}
