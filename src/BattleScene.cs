/*
 * Spawns two opposing armies under the center transform, runs battle-wide bookkeeping each frame
 * and answers target queries from the units. Start builds the formations through the four Init
 * methods. Each pairs an instantiated GPUAnimator model with a new parent object that carries a
 * NavMeshAgent and a BtUnit pointing back at this scene. Side 1 stands at negative z and side 0 at
 * positive z, turned 180 degrees. Update does nothing until go is set; then it drives the smoke,
 * lets at most one zero-HP unit per side die, destroys at most one finished corpse per side and
 * routs a side whose HP pool reaches zero. BtUnit calls GetTarget to pick enemies from the live
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.AI;

public class BattleScene : MonoBehaviour
{

    /// <summary>
    /// Live units per side, where the digit is the playerID. GetTarget searches the opposite list,
    /// and Update moves units out of it as they die.
    /// </summary>
    List<GameObject> units0 = new List<GameObject>();
    List<GameObject> units1 = new List<GameObject>();
    /// <summary>
    /// Units held outside the live lists until CanDestroy allows destroying them. Fall0 and Fall1
    /// still call Fall on them, and BtUnit.Fall returns at once for units already dead.
    /// </summary>
    List<GameObject> units0die = new List<GameObject>();
    List<GameObject> units1die = new List<GameObject>();
    /// <summary>
    /// Per-type rosters, one per unit type and side, filled by the Init methods next to the side
    /// lists.
    /// </summary>
    List<GameObject> dun0 = new List<GameObject>();
    List<GameObject> dun1 = new List<GameObject>();
    List<GameObject> gong0 = new List<GameObject>();
    List<GameObject> gong1 = new List<GameObject>();
    List<GameObject> qiang0 = new List<GameObject>();
    List<GameObject> qiang1 = new List<GameObject>();
    List<GameObject> qi0 = new List<GameObject>();
    List<GameObject> qi1 = new List<GameObject>();
    public GPUAnimator Dunbing;
    public GPUAnimator Gongbing;
    public GPUAnimator Qiangbing;
    public GPUAnimator Qibing;
    public Transform center;
    /// <summary>
    /// Side health pools. Update compares HP0/MaxHP0 with the share of units still alive to decide
    /// whether a zero-HP unit may die, routs the side at zero or below, then clamps the value into
    /// 0..MaxHP.
    /// </summary>
    public float HP0 = 10000;
    public float HP1 = 10000;
    public int MaxHP0 = 10000;
    public int MaxHP1 = 10000;
    public GameObject Arrow;
    public GameObject Smoke;
    /// <summary>
    /// Live-unit counts taken in Start after all Init calls. With the formations as built they are
    /// 135 per side (53 shield, 53 spear, 29 cavalry) and serve as the denominator of the surviving
    /// share.
    /// </summary>
    int unitsCount0;
    int unitsCount1;
    /// <summary>
    /// battlestart and timePass form the smoke timer in Update. complate is set by Fall0 or Fall1
    /// and keeps the smoke from being started again. go gates both this Update and every
    /// BtUnit.Update.
    /// </summary>
    public bool battlestart = false;
    public bool complate = false;
    float timePass;
    public bool go = false;

    // Start is called before the first frame update
    void Start()
    {
        InitGongbing();
        InitDunbing();
        InitQiangbing();
        InitQibing();
        unitsCount0 = units0.Count;
        unitsCount1 = units1.Count;
        // Smoke starts stopped; Update plays it once go has been set for more than 3.5 seconds.
        foreach (ParticleSystem particle in Smoke.GetComponentsInChildren<ParticleSystem>())
        {
            particle.Stop();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!go)
        {
            return;
        }
        // Once timePass exceeds 3.5, the else branch sets battlestart on every frame it runs, so
        // Play is reissued on alternate frames until complate is set. After that only the else
        // branch runs.
        if (battlestart&&!complate)
        {
            foreach (ParticleSystem particle in Smoke.GetComponentsInChildren<ParticleSystem>())
            {
                particle.Play();
            }
            battlestart = false;
        }
        else
        {
            timePass += Time.deltaTime;
            if (timePass > 3.5f)
            {
                battlestart = true;
            }
        }

        // 移除死亡Unit
        foreach (GameObject go in units0)
        {
            BtUnit unit = go.GetComponent<BtUnit>();
            // A zero-HP unit dies only while the surviving share exceeds the side's HP share, so
            // losses follow the pool. With 135 starting units and HP0 at 5000 of 10000, deaths
            // continue while 68 remain (68/135 ≈ 0.504 > 0.5) and stop at 67 (≈ 0.496). The rest
            // stay alive at zero HP and keep fighting.
            if (unit.HP == 0 && (float)units0.Count / (float)unitsCount0 > HP0 / (float)MaxHP0)
            {
                unit.Die();
                units0die.Add(go);
                units0.Remove(go);
                // The break is required because the list was just modified inside its own foreach.
                // It also limits deaths to one per side per frame.
                break;
            }
        }
        // 移除死亡Unit
        foreach (GameObject go in units1)
        {
            BtUnit unit = go.GetComponent<BtUnit>();
            if (unit.HP == 0 && (float)units1.Count / (float)unitsCount1 > HP1 / (float)MaxHP1)
            {
                unit.Die();
                units1die.Add(go);
                units1.Remove(go);
                break;
            }
        }

        // 销毁已完成死亡的Unit
        for (int index = 0; index < units0die.Count; index++)
        {
            // CanDestroy turns true five seconds after Die. The break limits destruction to one
            // corpse per side per frame.
            if (units0die[index].GetComponent<BtUnit>().CanDestroy())
            {
                Object.Destroy(units0die[index]);
                units0die.RemoveAt(index);
                index--;
                break;
            }
        }
        // 销毁已完成死亡的Unit
        for (int index = 0; index < units1die.Count; index++)
        {
            if (units1die[index].GetComponent<BtUnit>().CanDestroy())
            {
                Object.Destroy(units1die[index]);
                units1die.RemoveAt(index);
                index--;
                break;
            }
        }

        // These run on every frame while the pool is at or below zero, so Fall is reissued each
        // frame. The clamp below runs after these checks, so a negative value still reaches them.
        if (HP0 <= 0)
        {
            Fall0();
        }
        if (HP1 <= 0)
        {
            Fall1();
        }
        HP0 = Mathf.Clamp(HP0, 0, MaxHP0);
        HP1 = Mathf.Clamp(HP1, 0, MaxHP1);
    }

    /// <summary>
    /// Builds the archers: per side, four blocks of 8 by 2 spaced 1.1 along x and 1 along z. Block
    /// i starts at x = 13i - 19, z = -22 for side 1, and at x = 13i - 22, z = 20 for side 0. Block
    /// 0 of side 1 therefore spans x -19 to -11.3. Archers get range 50, the Arrow prefab and the
    /// run flag.
    /// </summary>
    void InitGongbing()
    {
        // 上
        for (int i = 0; i < 4; i++)
        {
            Vector3 start = new Vector3(i * 13.0f - 26 + 2 + 5, 0, -22);
            for (int w = 0; w < 8; w++)
            {
                for (int h = 0; h < 2; h++)
                {
                    GameObject model = GameObject.Instantiate<GameObject>(Gongbing.gameObject);
                    model.GetComponent<GPUAnimator>().Play("stand", Random.Range(0f, 1f));
                    GameObject unit = new GameObject();
                    NavMeshAgent agent = unit.AddComponent<NavMeshAgent>();
                    agent.radius = 0.5f;
                    agent.speed = 2;
                    // localPosition is set before SetParent with worldPositionStays false, so the
                    // value is kept as an offset from center rather than converted from world
                    // space.
                    unit.transform.localPosition = new Vector3(w * 1.1f, 0, h) + start;
                    unit.transform.SetParent(center, false);
                    BtUnit btUnit = unit.AddComponent<BtUnit>();
                    btUnit.scene = this;
                    btUnit.playerID = 1;
                    btUnit.range = 50;
                    btUnit.arrow = Arrow;
                    btUnit.run = true;
                    // The model is parented to the unit with its local values kept, so it follows
                    // the agent-driven object; BtUnit finds its GPUAnimator through
                    // GetComponentInChildren.
                    model.transform.SetParent(unit.transform, false);
                    gong1.Add(unit);
                    units1die.Add(unit);
                }
            }
        }
        // 下
        for (int i = 0; i < 4; i++)
        {
            Vector3 start = new Vector3(i * 13.0f - 24 + 2, 0, 20);
            for (int w = 0; w < 8; w++)
            {
                for (int h = 0; h < 2; h++)
                {
                    GameObject model = GameObject.Instantiate<GameObject>(Gongbing.gameObject);
                    model.GetComponent<GPUAnimator>().Play("stand", Random.Range(0f, 1f));
                    GameObject unit = new GameObject();
                    NavMeshAgent agent = unit.AddComponent<NavMeshAgent>();
                    agent.radius = 0.5f;
                    agent.speed = 2;
                    unit.transform.localPosition = new Vector3(w * 1.1f, 0, h) + start;
                    // Side 0 stands at positive z and is turned 180 degrees about Y to face side
                    // 1.
                    unit.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                    unit.transform.SetParent(center, false);
                    BtUnit btUnit = unit.AddComponent<BtUnit>();
                    btUnit.scene = this;
                    btUnit.playerID = 0;
                    btUnit.range = 50;
                    btUnit.arrow = Arrow;
                    btUnit.run = true;
                    model.transform.SetParent(unit.transform, false);
                    gong0.Add(unit);
                    units0die.Add(unit);
                }
            }
        }
    }

    /// <summary>
    /// Shield infantry: one row of 53 per side (w from -26 to 26). Side 1 stands at z -16 with x
    /// offset 7, side 0 at z 16 with x offset 4. They move at speed 1 with BtUnit's default range
    /// 2.5 and AP 2.
    /// </summary>
    void InitDunbing()
    {
        /// 上
        for (int w = -26; w <= 26; w++)
        {
            GameObject model = GameObject.Instantiate<GameObject>(Dunbing.gameObject);
            model.GetComponent<GPUAnimator>().Play("stand", Random.Range(0f, 1f));
            GameObject unit = new GameObject();
            NavMeshAgent agent = unit.AddComponent<NavMeshAgent>();
            agent.radius = 0.5f;
            agent.speed = 1;
            unit.transform.localPosition = new Vector3(w + 7, 0, -16);
            unit.transform.SetParent(center, false);
            BtUnit btUnit = unit.AddComponent<BtUnit>();
            btUnit.scene = this;
            btUnit.playerID = 1;
            model.transform.SetParent(unit.transform, false);
            dun1.Add(unit);
            units1.Add(unit);
        }
        // 下
        for (int w = -26; w <= 26; w++)
        {
            GameObject model = GameObject.Instantiate<GameObject>(Dunbing.gameObject);
            model.GetComponent<GPUAnimator>().Play("stand", Random.Range(0f, 1f));
            GameObject unit = new GameObject();
            NavMeshAgent agent = unit.AddComponent<NavMeshAgent>();
            agent.radius = 0.5f;
            agent.speed = 1;
            unit.transform.localPosition = new Vector3(w + 4, 0, 16);
            unit.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            unit.transform.SetParent(center, false);
            BtUnit btUnit = unit.AddComponent<BtUnit>();
            btUnit.scene = this;
            btUnit.playerID = 0;
            model.transform.SetParent(unit.transform, false);
            dun0.Add(unit);
            units0.Add(unit);
        }
    }

    /// <summary>
    /// Spear infantry, laid out like the shield row but one rank further back, at z -20 for side 1
    /// and z 18 for side 0.
    /// </summary>
    void InitQiangbing()
    {
        // 上
        for (int w = -26; w <= 26; w++)
        {
            GameObject model = GameObject.Instantiate<GameObject>(Qiangbing.gameObject);
            model.GetComponent<GPUAnimator>().Play("stand", Random.Range(0f, 1f));
            GameObject unit = new GameObject();
            NavMeshAgent agent = unit.AddComponent<NavMeshAgent>();
            agent.radius = 0.5f;
            agent.speed = 1;
            unit.transform.localPosition = new Vector3(w + 7, 0, -20);
            unit.transform.SetParent(center, false);
            BtUnit btUnit = unit.AddComponent<BtUnit>();
            btUnit.scene = this;
            btUnit.playerID = 1;
            model.transform.SetParent(unit.transform, false);
            qiang1.Add(unit);
            units1.Add(unit);
        }
        // 下
        for (int w = -26; w <= 26; w++)
        {
            GameObject model = GameObject.Instantiate<GameObject>(Qiangbing.gameObject);
            model.GetComponent<GPUAnimator>().Play("stand", Random.Range(0f, 1f));
            GameObject unit = new GameObject();
            NavMeshAgent agent = unit.AddComponent<NavMeshAgent>();
            agent.radius = 0.5f;
            agent.speed = 1;
            unit.transform.localPosition = new Vector3(w + 4, 0, 18);
            unit.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            unit.transform.SetParent(center, false);
            BtUnit btUnit = unit.AddComponent<BtUnit>();
            btUnit.scene = this;
            btUnit.playerID = 0;
            model.transform.SetParent(unit.transform, false);
            qiang0.Add(unit);
            units0.Add(unit);
        }
    }

    /// <summary>
    /// Cavalry: 29 per side (w from -14 to 14) spaced 1.5 apart and in front of the shield rows at
    /// z -13 and 13. They get a wider agent radius, speed 5, run animations and AP 5 against the
    /// default 2.
    /// </summary>
    void InitQibing()
    {
        // 上
        for (int w = -14; w <= 14; w++)
        {
            GameObject model = GameObject.Instantiate<GameObject>(Qibing.gameObject);
            model.GetComponent<GPUAnimator>().Play("stand", Random.Range(0f, 1f));
            GameObject unit = new GameObject();
            NavMeshAgent agent = unit.AddComponent<NavMeshAgent>();
            agent.radius = 0.75f;
            agent.speed = 5;
            unit.transform.localPosition = new Vector3(w * 1.5f + 7, 0, -13);
            unit.transform.SetParent(center, false);
            BtUnit btUnit = unit.AddComponent<BtUnit>();
            btUnit.run = true;
            btUnit.scene = this;
            btUnit.playerID = 1;
            btUnit.AP = 5;
            model.transform.SetParent(unit.transform, false);
            qi1.Add(unit);
            units1.Add(unit);
        }
        // 下
        for (int w = -14; w <= 14; w++)
        {
            GameObject model = GameObject.Instantiate<GameObject>(Qibing.gameObject);
            model.GetComponent<GPUAnimator>().Play("stand", Random.Range(0f, 1f));
            GameObject unit = new GameObject();
            NavMeshAgent agent = unit.AddComponent<NavMeshAgent>();
            agent.radius = 0.75f;
            agent.speed = 5;
            unit.transform.localPosition = new Vector3(w * 1.5f + 4, 0, 13);
            unit.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            unit.transform.SetParent(center, false);
            BtUnit btUnit = unit.AddComponent<BtUnit>();
            btUnit.run = true;
            btUnit.scene = this;
            btUnit.playerID = 0;
            btUnit.AP = 5;
            model.transform.SetParent(unit.transform, false);
            qi0.Add(unit);
            units0.Add(unit);
        }
    }

    /// <summary>
    /// Returns the nearest enemy not flagged die from the opposite live list, or null when none is
    /// strictly closer than 100 units. BtUnit.DoNext calls it on every decision tick.
    /// </summary>
    public BtUnit GetTarget(BtUnit self)
    {
        BtUnit look = null;
        if (self.playerID == 0)
        {
            // Starting min at 100 acts as a search radius: an enemy 100 or more units away is
            // never chosen.
            float min = 100;
            foreach (GameObject go in units1)
            {
                float far = Vector3.Distance(go.transform.position, self.transform.position);
                BtUnit unit = go.GetComponent<BtUnit>();
                if (min > far && !unit.die)
                {
                    min = far;
                    look = unit;
                }
            }
        }
        else
        {
            float min = 100;
            foreach (GameObject go in units0)
            {
                float far = Vector3.Distance(go.transform.position, self.transform.position);
                BtUnit unit = go.GetComponent<BtUnit>();
                if (min > far && !unit.die)
                {
                    min = far;
                    look = unit;
                }
            }
        }
        return look;
    }

    /// <summary>
    /// Routs side 0: stops the smoke, calls Fall on every unit in both of its lists and sets
    /// complate. Update calls it again each frame while HP0 stays at zero, and BtUnit.Fall handles
    /// repeated calls.
    /// </summary>
    public void Fall0()
    {
        foreach (ParticleSystem particle in Smoke.GetComponentsInChildren<ParticleSystem>())
        {
            particle.Stop();
        }
        for (int i = 0; i < units0.Count; i++)
        {
            units0[i].GetComponent<BtUnit>().Fall();
        }
        for (int i = 0; i < units0die.Count; i++)
        {
            units0die[i].GetComponent<BtUnit>().Fall();
        }
        complate = true;
    }

    /// <summary>
    /// Same as Fall0, for side 1's lists.
    /// </summary>
    public void Fall1()
    {
        foreach (ParticleSystem particle in Smoke.GetComponentsInChildren<ParticleSystem>())
        {
            particle.Stop();
        }
        for (int i = 0; i < units1.Count; i++)
        {
            units1[i].GetComponent<BtUnit>().Fall();
        }
        for (int i = 0; i < units1die.Count; i++)
        {
            units1die[i].GetComponent<BtUnit>().Fall();
        }
        complate = true;
    }
}
