/*
 * Runs a boss that cycles through attack patterns made of states, where each state is a timed list
 * of skills fired from slots on the boss's body. InitBossH builds the first pattern: it fixes the
 * play order of the pattern's states, shuffled if the pattern allows it, and attaches a wave
 * component to each slot a skill names. On each UpdateState tick, UpdateAttack waits out a
 * cooldown, then starts a state whose skills fire in sequence while the move controller may run
 * that state's moves. Skills report back through OnSkillInStateAttackDone, and the last report
 * advances to the next state. When HP reaches the next pattern's threshold, HPHandle queues a
 * pattern switch.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AbsBossHController : AbsBossController
{
    [Space(25), Header("BOSS H SETUP")]
    public TypeBoss typeBoss;
    [Header("======== Hud HP =========")]
    [SerializeField] protected SpriteRenderer HurtRender;
    [Header("Thông tin các trạng thái tấn công Boss")]
    public DataInfoAttackBoss infoAttack;
    [Header("Các vị trí bắn trên thân Boss"), SerializeField] protected List<SlotAttack> lstSlotAttack;

    /// <summary>
    /// Number of entries in infoAttack.DataBossAttack; HPHandle treats a pattern whose numeric
    /// value reaches numPattern - 1 as the last one.
    /// </summary>
    protected int numPattern;
    /// <summary>
    /// numStateInPattern and numSkillInState are sizes for the current pattern and state;
    /// numSkillPlayed counts reports from OnSkillInStateAttackDone and resets on every state
    /// change.
    /// </summary>
    protected int numStateInPattern;
    protected int numSkillInState;
    protected int numSkillPlayed;

    [HideInInspector] public bool isCanRunAttack;
    [HideInInspector] protected bool isStateRunning;
    /// <summary>
    /// Seconds counted toward timeCoolDownChangeState; it advances only while no state is running.
    /// </summary>
    private float timer;
    private float timeCoolDownChangeState;

    /// <summary>
    /// Cleared when a pattern change is queued, so HPHandle does not queue it again before the
    /// queued switch runs.
    /// </summary>
    protected bool isCheckChangePattern;
    /// <summary>
    /// Play order of the current pattern's states, as indexes into allStateInPattern;
    /// currentIndexState is a position in this list, not a state index.
    /// </summary>
    List<int> lstIndexsStateInPattern;
    int currentIndexState;
    BossHMoveController moveController;

    public override void InitData()
    {
        base.InitData();
        InitBossH();
    }

    public virtual void InitBossH()
    {
        moveController = GetComponent<BossHMoveController>();
        // Needs a BossHMoveController on the same GameObject, because GetComponent gives null
        // otherwise and Init would throw.
        moveController.Init(this);

        ResetObject();

        // Attacks stay off until isCanRunAttack is set true; this class only clears it.
        isCanRunAttack = false;
        isStateRunning = false;

        lstIndexsStateInPattern = new List<int>();

        isCheckChangePattern = true;

        numPattern = infoAttack.DataBossAttack.Count;
        typePattern = TypePattern.Pattern1;
        InitPattern();
        ActiveEffectPattern();
    }
    protected virtual void ResetObject() { }

    public override void Shoot()
    {
        canUpdateAngleGun = false;
    }

    public override void UpdateState()
    {
        if (!isInit) return;

        base.UpdateState();
        UpdateAttack();
        moveController.UpdateMove();
    }

    protected virtual void InitPattern()
    {
        currentIndexState = 0;
        lstIndexsStateInPattern.Clear();
        // Fills the order with 0..n-1, so a pattern with three states gives [0, 1, 2] before any
        // shuffle.
        int indexCount = 0;
        foreach (var item in infoAttack.DataBossAttack[typePattern].allStateInPattern)
        {
            lstIndexsStateInPattern.Add(indexCount);
            indexCount++;
        }
        RandomStateInPattern();

        numStateInPattern = infoAttack.DataBossAttack[typePattern].allStateInPattern.Count;
        // Skill count of whichever state comes first after the shuffle.
        numSkillInState = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills.Count;
        numSkillPlayed = 0;

        timeCoolDownChangeState = infoAttack.DataBossAttack[typePattern].timeDelayChangeState;
        // Pattern1 starts with the timer already at the cooldown, so its first state fires on the
        // first UpdateAttack tick after attacks are enabled; later patterns wait the full
        // cooldown.
        if (typePattern == TypePattern.Pattern1)
        {
            timer = timeCoolDownChangeState;
        }
        else
        {
            timer = 0;

        }

        // Weapons are rebuilt for each pattern, so the slot waves match the pattern just set.
        InitWeaponsInPattern();
        isStateRunning = false;
    }

    protected virtual void InitWeaponsInPattern()
    {
        for (int i = 0; i < lstSlotAttack.Count; i++)
        {
            // Old waves are dropped and their child objects destroyed; Unity's Destroy takes
            // effect at the end of the frame, so childCount stays fixed during this loop.
            lstSlotAttack[i].weapon.listWave.Clear();

            for (int j = 0; j < lstSlotAttack[i].weapon.gameObject.transform.childCount; j++)
            {
                Destroy(lstSlotAttack[i].weapon.gameObject.transform.GetChild(j).gameObject);
            }
        }

        foreach (var item in infoAttack.DataBossAttack[typePattern].skillsInPattern)
        {
            // Each entry maps a skill type to comma-separated slot indexes: a value of "0,2" gives
            // slots 0 and 2 a wave of that type. int.Parse throws on any non-numeric piece, and
            // dead slots are skipped.
            string[] strs = item.Value.Split(',');

            for (int j = 0; j < strs.Length; j++)
            {
                int indexGun = int.Parse(strs[j]);
                if (!lstSlotAttack[indexGun].isSlotDie)
                {
                    SetUpSlot(item.Key, indexGun);
                }
            }
        }
    }

    /// <summary>
    /// Creates an empty child under the slot's weapon, attaches the wave component that matches the
    /// skill type, adds it to listWave and runs InitBullet again. idUbh points at the newest wave,
    /// so when several skills target one slot, ActiveSkill uses the one added last. A skill type
    /// not listed leaves the child without a wave and adds nothing to listWave.
    /// </summary>
    private void SetUpSlot(TypeSkill typeSkill, int indexSlot)
    {
        GameObject go = new GameObject();
        go.transform.parent = lstSlotAttack[indexSlot].weapon.gameObject.transform;
        go.transform.localPosition = Vector3.zero;
        switch (typeSkill)
        {
            case TypeSkill.MachineGunDFA:
                go.AddComponent<DFAWaveMachineGun>();
                break;
            case TypeSkill.RocketStraightDFA:
                go.AddComponent<DFAWaveRockets>();
                break;
            case TypeSkill.HeliosRocket:
                go.AddComponent<HeliosRocketWave>();
                break;
        }

        switch (typeSkill)
        {
            case TypeSkill.MachineGunDFA:
                lstSlotAttack[indexSlot].weapon.listWave.Add(go.GetComponent<DFAWaveMachineGun>());
                break;
            case TypeSkill.RocketStraightDFA:
                lstSlotAttack[indexSlot].weapon.listWave.Add(go.GetComponent<DFAWaveRockets>());
                break;
            case TypeSkill.HeliosRocket:
                lstSlotAttack[indexSlot].weapon.listWave.Add(go.GetComponent<HeliosRocketWave>());
                break;
        }

        lstSlotAttack[indexSlot].weapon.InitBullet(this);
        lstSlotAttack[indexSlot].idUbh = lstSlotAttack[indexSlot].weapon.listWave.Count - 1;
    }

    /// <summary>
    /// Cycle: wait for the cooldown, start a state, then stay idle until OnSkillInStateAttackDone
    /// clears isStateRunning; ChangeStateInPattern resets the timer, so each gap starts from zero.
    /// </summary>
    protected virtual void UpdateAttack()
    {
        if (!isCanRunAttack) return;
        if (isStateRunning) return;

        timer += Time.deltaTime;
        if (timer >= timeCoolDownChangeState)
        {
            timer = 0;
            // Set before the coroutine starts, so later ticks return early until the state reports
            // done.
            isStateRunning = true;

            StartCoroutine(ActiveSkillCorutine());

            // Moves run alongside the skills, not after them.
            if (infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].isHasMove)
            {
                moveController.ActiveMoveInState(
                    infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].movesInState);
            }
        }
    }

    /// <summary>
    /// Delays add up: skills with timeDelay 0.5 and 1 fire 0.5 s and 1.5 s after the state starts.
    /// The coroutine does not end the state itself; that depends on the skill reports.
    /// </summary>
    protected IEnumerator ActiveSkillCorutine()
    {
        int numSkillsInState = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills.Count;
        for (int i = 0; i < numSkillsInState; i++)
        {
            float timeDelaySkill = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills[i].timeDelay;
            yield return new WaitForSeconds(timeDelaySkill);
            ActiveSkill(infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills[i]);
        }
    }

    /// <summary>
    /// Timer-callback chain: the skill at index fires at once, and each following skill waits its
    /// own timeDelay. With three skills whose delays are [x, 0.4, 0.2], skill 0 fires now, skill 1
    /// fires 0.4 s later and skill 2 fires 0.2 s after that. The chain stops once HP is zero or
    /// below.
    /// </summary>
    protected void ActiveSkillDelay(int index, int totalNumSkill)
    {
        if (infoParameter.hp <= 0) return;
        if (index >= totalNumSkill) return;

        ActiveSkill(infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills[index]);
        index++;
        if (index < totalNumSkill)
        {
            float timeDelay = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills[index].timeDelay;
            Helper.StartActionNotUseCorutines(() =>
            {
                ActiveSkillDelay(index, totalNumSkill);
            }, timeDelay);
        }
    }

    protected virtual void ChangeStateInPattern()
    {
        // Past the last state, the order is reshuffled (when the pattern allows it) and wraps:
        // with three states, position 2 becomes 3, which resets to 0.
        currentIndexState++;
        numSkillPlayed = 0;
        if (currentIndexState >= numStateInPattern)
        {
            RandomStateInPattern();
            currentIndexState = 0;
        }

        timer = 0;
        numSkillInState = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills.Count;
    }

    protected void RandomStateInPattern()
    {
        // Patterns without random states keep the 0..n-1 order from InitPattern.
        if (!infoAttack.DataBossAttack[typePattern].isRandomState) return;

        // Performs Count random swaps of two positions; a swap may pick the same position twice
        // and leave the list unchanged.
        for (int i = 0; i < lstIndexsStateInPattern.Count; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, lstIndexsStateInPattern.Count);
            int randomIndex1 = UnityEngine.Random.Range(0, lstIndexsStateInPattern.Count);

            int flagIndex = lstIndexsStateInPattern[randomIndex];

            lstIndexsStateInPattern[randomIndex] = lstIndexsStateInPattern[randomIndex1];
            lstIndexsStateInPattern[randomIndex1] = flagIndex;
        }
    }

    /// <summary>
    /// Chooses the pattern from the current HP fraction. The thresholds are walked in the order
    /// Helper.SelectionSortPattern returns them: each leading entry whose percentHP is at least the
    /// fraction replaces the choice, and the first entry below the fraction stops the walk. With
    /// the order 1.0, 0.6, 0.3 and a fraction of 0.5, the result is the 0.6 pattern. If the first
    /// entry is already below the fraction, Pattern2 is kept. InitPattern then rebuilds the chosen
    /// pattern.
    /// </summary>
    protected virtual void ChangePatternOverride()
    {
        float currentHpPercent = infoParameter.hp / infoParameter.hpMax;

        TypePattern flagPattern = TypePattern.Pattern2;

        List<HPInPattern> lstInPatterns = new List<HPInPattern>();
        foreach (var item in infoAttack.DataBossAttack)
        {
            lstInPatterns.Add(new HPInPattern() { HP = item.Value.percentHP, typePattern = item.Key });
        }
        lstInPatterns = Helper.SelectionSortPattern(lstInPatterns);

        foreach (var item in lstInPatterns)
        {
            if (currentHpPercent <= item.HP)
            {
                flagPattern = item.typePattern;
            }
            else
            {
                break;
            }
        }

        typePattern = flagPattern;
        InitPattern();
    }

    /// <summary>
    /// The cast requires stateController to be a StateBossController.
    /// </summary>
    public override void ChangePattern()
    {
        ((StateBossController)stateController).SetIndexPattern(typePattern);
    }
    #region FixLoiDame
    public override void HP(float damage, bool canSpawnItem = true)
    {
        // The old HP is kept so the flash plays only when base.HP actually lowered it.
        float oldHp = infoParameter.hp;

        base.HP(damage, canSpawnItem);

        if (infoParameter.hp < oldHp && HurtRender != null && HurtRender.enabled == true)
        {
            float alpha = 0;
            // Alpha rises to 0.76 over 0.15 s, then falls back to 0 over another 0.15 s; the
            // colour is rebuilt on each update so that only alpha changes.
            DOTween.To(() => alpha, x => alpha = x, 0.76f, 0.15f).OnUpdate(() =>
            {
                HurtRender.color = new Color(HurtRender.color.r, HurtRender.color.g, HurtRender.color.b, alpha);
            }).OnComplete(() =>
            {
                DOTween.To(() => alpha, x => alpha = x, 0f, 0.15f).OnUpdate(() =>
                {
                    HurtRender.color = new Color(HurtRender.color.r, HurtRender.color.g, HurtRender.color.b, alpha);
                });
            });
        }
    }
    #endregion
    /// <summary>
    /// Checks whether HP has reached the next pattern's threshold, and returns at the last pattern
    /// since no entry exists after it: with numPattern 3, a pattern value of 2 returns. When the
    /// threshold is crossed, it swaps the skin, shows the low-HP effect and plays a sound at once.
    /// The switch itself goes to Helper.StartAction together with a predicate that is true only
    /// while no state is running. isCheckChangePattern is cleared here and set again by the queued
    /// action.
    /// </summary>
    protected override void HPHandle()
    {
        if ((int)typePattern >= numPattern - 1) return;

        TypePattern patternNext = typePattern + 1;
        if (isCheckChangePattern && infoParameter.hp / infoParameter.hpMax <= infoAttack.DataBossAttack[patternNext].percentHP)
        {
            StartCoroutine(Helper.StartAction(() =>
            {
                ChangePatternOverride();
                ChangePattern();
                isCheckChangePattern = true;
            }, () =>
            {
                return !isStateRunning;
            }));

            aniController.ChangeSkin(skinBreak);

            effectLowHp.SetActive(true);
            AudioAssistant.Shot("explode");
            isCheckChangePattern = false;
        }
    }

    protected virtual void ActiveEffectPattern()
    {
    }

    /// <summary>
    /// Fires one skill: it looks up the wave stored at idUbh for the skill's slot, casts it to the
    /// type that matches the skill, applies the skill's settings through InitOverride, runs the
    /// subclass hook, then calls Shoot on that wave.
    /// </summary>
    protected virtual void ActiveSkill(SlotSkill infoSkill)
    {
        // Skills pointing at a missing or dead slot are skipped without firing, but still count as
        // done so the state can end.
        if (lstSlotAttack == null || lstSlotAttack.Count <= 0 || infoSkill.indexPosGun >= lstSlotAttack.Count) { OnSkillInStateAttackDone(); return; }
        if (lstSlotAttack[infoSkill.indexPosGun].isSlotDie) { OnSkillInStateAttackDone(); return; }

        switch (infoSkill.typeSkill)
        {
            case TypeSkill.MachineGunDFA:
                DFAWaveMachineGun DFAWaveMachineGun = lstSlotAttack[infoSkill.indexPosGun].weapon.listWave[lstSlotAttack[infoSkill.indexPosGun].idUbh] as DFAWaveMachineGun;
                DFAWaveMachineGun.InitOverride(infoSkill.DFA_MachineGun_Info, infoSkill.indexPosGun, this);
                MachineGunDFA_MoreHandle();
                break;
            case TypeSkill.RocketStraightDFA:
                DFAWaveRockets DFAWaveRockets = lstSlotAttack[infoSkill.indexPosGun].weapon.listWave[lstSlotAttack[infoSkill.indexPosGun].idUbh] as DFAWaveRockets;
                DFAWaveRockets.InitOverride(infoSkill.DFA_Rocket_Info, infoSkill.indexPosGun, this);
                RocketStraightDFA_MoreHandle();
                break;
            case TypeSkill.HeliosRocket:
                HeliosRocketWave HeliosRocketWave = lstSlotAttack[infoSkill.indexPosGun].weapon.listWave[lstSlotAttack[infoSkill.indexPosGun].idUbh] as HeliosRocketWave;
                HeliosRocketWave.InitOverride(infoSkill.HeliosRocket, infoSkill.indexPosGun, this);
                RocketHelios_MoreHandle();
                break;
        }


        lstSlotAttack[infoSkill.indexPosGun].weapon.listWave[lstSlotAttack[infoSkill.indexPosGun].idUbh].Shoot();
    }

    /// <summary>
    /// Called once per skill. When the count reaches the state's skill count, the next state is
    /// prepared and isStateRunning is cleared, so UpdateAttack starts the next cooldown.
    /// </summary>
    public virtual void OnSkillInStateAttackDone()
    {
        numSkillPlayed++;
        if (numSkillPlayed >= numSkillInState)
        {

            ChangeStateInPattern();
            isStateRunning = false;
        }
    }
    /// <summary>
    /// Empty hooks for subclasses; ActiveSkill calls the _MoreHandle ones after applying a skill's
    /// settings.
    /// </summary>
    public virtual void MachineGunDFA_Animation(float rateShoot, int idPosShoot) { }
    public virtual void MachineGunDFA_MoreHandle() { }
    public virtual void RocketStraightDFA_Animation(float rateShoot) { }
    public virtual void RocketStraightDFA_MoreHandle() { }
    public virtual void RocketHelios_MoreHandle() { }
    public virtual void RocketHelios_Effect(int indexGun)
    {
    }
    public virtual void RocketHelios_Animation()
    {
    }
}
