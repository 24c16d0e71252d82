using System;
using System.Linq;
using EntityStates;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class ManiacTests
{
    // The host's part, once: BepInEx loads the plug-in, then the game builds its body catalog.
    private static readonly GameObject maniac = Load();

    private static GameObject Load()
    {
        new GameObject().AddComponent<Maniac.Maniac>().Awake();
        BodyCatalog.Init();
        return BodyCatalog.GetBodyPrefab(BodyCatalog.FindBodyIndex("ManiacBody"));
    }

    private static GenericSkill[] Slots()
    {
        SkillLocator skillLocator = maniac.GetComponent<SkillLocator>();
        return new[] { skillLocator.primary, skillLocator.secondary, skillLocator.utility, skillLocator.special };
    }

    // Puts the slot's skill on the body's state machine and ticks it until it leaves that state, 100 ticks at most.
    private static int Run(int slot, bool authority)
    {
        maniac.GetComponent<NetworkIdentity>().hasAuthority = authority;
        EntityStateMachine machine = maniac.GetComponent<EntityStateMachine>();
        Type state = Slots()[slot].skillFamily.defaultSkillDef.activationState.stateType;
        BulletAttack.fired.Clear();
        machine.SetState((EntityState)Activator.CreateInstance(state));
        int ticks = 0;
        for (; ticks < 100 && machine.state.GetType() == state; ticks++)
        {
            machine.FixedUpdate();
        }
        return ticks;
    }

    [Fact]
    public void RegistersTheManiacWithItsStatsAndFourSkills()
    {
        SurvivorDef survivor = Assert.Single(SurvivorAPI.SurvivorDefinitions);
        Assert.Same(maniac, survivor.bodyPrefab);
        CharacterBody body = maniac.GetComponent<CharacterBody>();
        Assert.Equal("The Maniac", body.baseNameToken);
        Assert.Equal((11f, 2f, 2f, 400f, 20f, 11f), (body.baseDamage, body.baseAttackSpeed, body.baseCrit, body.baseMaxHealth, body.baseArmor, body.baseMoveSpeed));
        Assert.Same(Resources.Load<GameObject>("prefabs/networkedobjects/survivorpod"), body.preferredPodPrefab);

        GenericSkill[] slots = Slots();
        SkillDef[] skills = slots.Select(slot => slot.skillFamily.defaultSkillDef).ToArray();
        Assert.Equal(slots, maniac.GetComponents<GenericSkill>());
        Assert.Equal(new[] { "Heatray", "Bomb Barrage", "fuse shift", "Fusion core" }, skills.Select(skill => skill.skillNameToken));
        Assert.Equal(new[] { typeof(HeatRay.EntityStates.Gazling), typeof(Miniguns.EntityStates.minigun), typeof(EntityStates.Huntress.MiniBlinkState), typeof(nukem.EntityStates.NUKE) },
            skills.Select(skill => skill.activationState.stateType));
        Assert.Equal(skills, LoadoutAPI.SkillDefs);
        Assert.Equal(slots.Select(slot => slot.skillFamily), SkillAPI.SkillFamilies);

        GameObject engi = Resources.Load<GameObject>("prefabs/characterbodies/engibody");
        GenericSkill[] engiSkills = engi.GetComponents<GenericSkill>();
        Assert.Equal(4, engiSkills.Length);
        Assert.Same(engiSkills[0], engi.GetComponent<SkillLocator>().primary);
        Assert.Empty(engiSkills.Intersect(slots));
    }

    [Theory]
    [InlineData(0, 1u, 22f, 300f, 0.3f)]
    [InlineData(1, 15u, 22f, 300f, 0.05f)]
    [InlineData(3, 150u, 55f, 150f, 0.25f)]
    public void SkillFiresItsBulletsAndGoesBackToMain(int slot, uint bulletCount, float damage, float range, float duration)
    {
        int ticks = Run(slot, true);

        BulletAttack attack = Assert.Single(BulletAttack.fired);
        Assert.Equal((bulletCount, damage, range), (attack.bulletCount, attack.damage, attack.maxDistance));
        Assert.Same(maniac, attack.owner);
        Assert.Equal(new Vector3(0f, 0f, 1f), attack.aimVector); // the stand-in's aim ray points along z from the origin
        Assert.InRange(ticks * Time.fixedDeltaTime, duration - 0.001f, duration + Time.fixedDeltaTime);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(3)]
    public void WithoutAuthorityASkillFiresNothingAndStays(int slot)
    {
        Assert.Equal(100, Run(slot, false));
        Assert.Empty(BulletAttack.fired);
    }
}
