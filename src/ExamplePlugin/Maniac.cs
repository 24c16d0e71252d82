using System;
using System.Security;
using System.Security.Permissions;
using BepInEx;
using RoR2;
using UnityEngine;
using R2API;
using R2API.Utils;
using EntityStates;
using UnityEngine.Networking;
using System.Collections.Generic;
using RoR2.Skills;
using UnityEngine.Events;

namespace Maniac
{
    [BepInDependency(R2API.R2API.PluginGUID, BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin("com.theManiac.Maniac", "TheManiac", "1.0")]

    //All the APIs needed
    [R2APISubmoduleDependency(nameof(SurvivorAPI), nameof(LoadoutAPI), nameof(PrefabAPI), nameof(SkillAPI))]

    public class Maniac : BaseUnityPlugin
    {
        public GameObject ManiacBody;

        public void Awake()
        {





            ManiacBody = PrefabAPI.InstantiateClone(Resources.Load<GameObject>("prefabs/characterbodies/engibody"), "ManiacBody");
            GameObject ManiacModel = ManiacBody.GetComponent<ModelLocator>().modelBaseTransform.gameObject;
            ManiacBody.GetComponent<CharacterBody>().preferredPodPrefab = Resources.Load<GameObject>("prefabs/networkedobjects/survivorpod");

            foreach (GenericSkill skillComponent in ManiacBody.GetComponentsInChildren<GenericSkill>())
            {
                UnityEngine.Object.DestroyImmediate(skillComponent);
            }


            SkillLocator skillLocator = ManiacBody.GetComponent<SkillLocator>();
            skillLocator.SetFieldValue("allSkills", new GenericSkill[] { });

            skillLocator.primary = ManiacBody.AddComponent<GenericSkill>();
            SkillFamily primaryFamily = ScriptableObject.CreateInstance<SkillFamily>();
            primaryFamily.variants = new SkillFamily.Variant[1];
            SkillAPI.AddSkillFamily(primaryFamily);
            skillLocator.primary.SetFieldValue("_skillFamily", primaryFamily);


            skillLocator.secondary = ManiacBody.AddComponent<GenericSkill>();
            SkillFamily secondaryFamily = ScriptableObject.CreateInstance<SkillFamily>();
            secondaryFamily.variants = new SkillFamily.Variant[1];
            SkillAPI.AddSkillFamily(secondaryFamily);
            skillLocator.secondary.SetFieldValue("_skillFamily", secondaryFamily);


            skillLocator.utility = ManiacBody.AddComponent<GenericSkill>();
            SkillFamily utilityFamily = ScriptableObject.CreateInstance<SkillFamily>();
            utilityFamily.variants = new SkillFamily.Variant[1];
            SkillAPI.AddSkillFamily(utilityFamily);
            skillLocator.utility.SetFieldValue("_skillFamily", utilityFamily);


            skillLocator.special = ManiacBody.AddComponent<GenericSkill>();
            SkillFamily specialFamily = ScriptableObject.CreateInstance<SkillFamily>();
            specialFamily.variants = new SkillFamily.Variant[1];
            SkillAPI.AddSkillFamily(specialFamily);
            skillLocator.special.SetFieldValue("_skillFamily", specialFamily);



            Skills();


            CharacterBody component = ManiacBody.GetComponent<CharacterBody>();
            component.baseDamage = 11f;
            component.levelDamage = 0.6f;
            component.baseCrit = 2f;
            component.levelCrit = 1f;
            component.baseMaxHealth = 400f;
            component.levelMaxHealth = 30f;
            component.baseArmor = 20f;
            component.baseRegen = 2f;
            component.levelRegen = 0.4f;
            component.baseMoveSpeed = 11f;
            component.baseAttackSpeed = 2f;
            component.baseJumpPower = 15f;

            CharacterBody component2 = ManiacBody.GetComponentInChildren<CharacterBody>();
            BodyCatalog.getAdditionalEntries += delegate (List<GameObject> list)
            {
                list.Add(ManiacBody);
            };
            component2.baseNameToken = "TheManiac";

            SurvivorDef survivorDef = new SurvivorDef
            {
                bodyPrefab = ManiacBody,
                descriptionToken = Environment.NewLine + "The Maniac one of VileIcro corrupted Assassins was rejected by them after irresponsibly developing and triggering his fusion core inside one of the lab and blowing it up" + Environment.NewLine,
                displayPrefab = ManiacModel,
                primaryColor = new Color(0.8039216f, 0.48235294f, 0.84313726f),
                name = "ManiacBody",
                unlockableName = "",
            };
            SurvivorAPI.AddSurvivor(survivorDef);

            On.RoR2.BodyCatalog.Init += delegate (On.RoR2.BodyCatalog.orig_Init orig)
    {
        orig();
        int objectIndex = BodyCatalog.FindBodyIndex("ManiacBody");
        BodyCatalog.GetBodyPrefab(objectIndex).GetComponent<CharacterBody>().baseNameToken = "The Maniac";
    };


        }
        



        




        public void Skills()
        {
            SkillDef ogpassiveSkill = ScriptableObject.CreateInstance<SkillDef>();
            ogpassiveSkill.activationState = new SerializableEntityStateType(typeof(HeatRay.EntityStates.Gazling));
            ogpassiveSkill.activationStateMachineName = "Weapon";
            ogpassiveSkill.baseMaxStock = 1;
            ogpassiveSkill.baseRechargeInterval = 0f;
            ogpassiveSkill.beginSkillCooldownOnSkillEnd = true;
            ogpassiveSkill.canceledFromSprinting = false;
            ogpassiveSkill.fullRestockOnAssign = true;
            ogpassiveSkill.interruptPriority = InterruptPriority.Any;
            ogpassiveSkill.isBullets = true;
            ogpassiveSkill.isCombatSkill = false;
            ogpassiveSkill.mustKeyPress = false;
            ogpassiveSkill.noSprint = true;
            ogpassiveSkill.rechargeStock = 1;
            ogpassiveSkill.requiredStock = 1;
            ogpassiveSkill.shootDelay = 0.1f;
            ogpassiveSkill.stockToConsume = 1;
            ogpassiveSkill.icon = Resources.Load<GameObject>("Prefabs/CharacterBodies/MageBody").GetComponents<GenericSkill>()[3].skillFamily.defaultSkillDef.icon;
            ogpassiveSkill.skillDescriptionToken = "Shots beams of heat";
            ogpassiveSkill.skillName = "heating";
            ogpassiveSkill.skillNameToken = "Heatray";
            LoadoutAPI.AddSkillDef(ogpassiveSkill);

            //The gameobject of the prefab you're adding this component to.
            GameObject characterPrefab = ManiacBody;

            //This code changes the skill in the first primary skill slot.


            SkillLocator skillLocator = characterPrefab.GetComponent<SkillLocator>();
            SkillFamily primaryFamily = skillLocator.primary.skillFamily;
            primaryFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = ogpassiveSkill,
                unlockableName = "",
                viewableNode = new ViewablesCatalog.Node(ogpassiveSkill.skillNameToken, false, null)
            };

            //SkillSlot.Secondary
            SkillDef ogpassiveSkill2 = ScriptableObject.CreateInstance<SkillDef>();
            ogpassiveSkill2.activationState = new SerializableEntityStateType(typeof(Miniguns.EntityStates.minigun));
            ogpassiveSkill2.activationStateMachineName = "Weapon";
            ogpassiveSkill2.baseMaxStock = 1;
            ogpassiveSkill2.baseRechargeInterval = 4f;
            ogpassiveSkill2.beginSkillCooldownOnSkillEnd = true;
            ogpassiveSkill2.canceledFromSprinting = false;
            ogpassiveSkill2.fullRestockOnAssign = true;
            ogpassiveSkill2.interruptPriority = InterruptPriority.Any;
            ogpassiveSkill2.isBullets = true;
            ogpassiveSkill2.isCombatSkill = false;
            ogpassiveSkill2.mustKeyPress = false;
            ogpassiveSkill2.noSprint = true;
            ogpassiveSkill2.rechargeStock = 1;
            ogpassiveSkill2.requiredStock = 1;
            ogpassiveSkill2.shootDelay = 0.1f;
            ogpassiveSkill2.stockToConsume = 1;
            ogpassiveSkill2.icon = Resources.Load<GameObject>("Prefabs/CharacterBodies/EngiBody").GetComponents<GenericSkill>()[0].skillFamily.defaultSkillDef.icon;
            ogpassiveSkill2.skillDescriptionToken = "launchs a barrage of bombs at enemys";
            ogpassiveSkill2.skillName = "kaboom";
            ogpassiveSkill2.skillNameToken = "Bomb Barrage";
            LoadoutAPI.AddSkillDef(ogpassiveSkill2);

            SkillFamily secondaryFamily = skillLocator.secondary.skillFamily;
            secondaryFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = ogpassiveSkill2,
                unlockableName = "",
                viewableNode = new ViewablesCatalog.Node(ogpassiveSkill2.skillNameToken, false, null)
            };



            //SkillSlot.Utility
            SkillDef ogpassiveSkill3 = ScriptableObject.CreateInstance<SkillDef>();
            ogpassiveSkill3.activationState = new SerializableEntityStateType(typeof(EntityStates.Huntress.MiniBlinkState));
            ogpassiveSkill3.activationStateMachineName = "Weapon";
            ogpassiveSkill3.baseMaxStock = 1;
            ogpassiveSkill3.baseRechargeInterval = 1f;
            ogpassiveSkill3.beginSkillCooldownOnSkillEnd = true;
            ogpassiveSkill3.canceledFromSprinting = false;
            ogpassiveSkill3.fullRestockOnAssign = true;
            ogpassiveSkill3.interruptPriority = InterruptPriority.Any;
            ogpassiveSkill3.isBullets = true;
            ogpassiveSkill3.isCombatSkill = false;
            ogpassiveSkill3.mustKeyPress = false;
            ogpassiveSkill3.noSprint = true;
            ogpassiveSkill3.rechargeStock = 1;
            ogpassiveSkill3.requiredStock = 1;
            ogpassiveSkill3.shootDelay = 0.5f;
            ogpassiveSkill3.stockToConsume = 1;
            ogpassiveSkill3.icon = Resources.Load<GameObject>("Prefabs/CharacterBodies/HuntressBody").GetComponents<GenericSkill>()[2].skillFamily.defaultSkillDef.icon;
            ogpassiveSkill3.skillDescriptionToken = "the maniac uses his shift drive to allow him to blink onward for short length";
            ogpassiveSkill3.skillName = "shift";
            ogpassiveSkill3.skillNameToken = "fuse shift";
            LoadoutAPI.AddSkillDef(ogpassiveSkill3);

            SkillFamily utilityFamily = skillLocator.utility.skillFamily;
            utilityFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = ogpassiveSkill3,
                unlockableName = "",
                viewableNode = new ViewablesCatalog.Node(ogpassiveSkill3.skillNameToken, false, null)
            };



            //SkillSlot.Special
            SkillDef ogpassiveSkill4 = ScriptableObject.CreateInstance<SkillDef>();
            ogpassiveSkill4.activationState = new SerializableEntityStateType(typeof(nukem.EntityStates.NUKE));
            ogpassiveSkill4.activationStateMachineName = "Weapon";
            ogpassiveSkill4.baseMaxStock = 1;
            ogpassiveSkill4.baseRechargeInterval = 13f;
            ogpassiveSkill4.beginSkillCooldownOnSkillEnd = true;
            ogpassiveSkill4.canceledFromSprinting = false;
            ogpassiveSkill4.fullRestockOnAssign = false;
            ogpassiveSkill4.interruptPriority = InterruptPriority.Any;
            ogpassiveSkill4.isBullets = true;
            ogpassiveSkill4.isCombatSkill = false;
            ogpassiveSkill4.mustKeyPress = false;
            ogpassiveSkill4.noSprint = true;
            ogpassiveSkill4.rechargeStock = 1;
            ogpassiveSkill4.requiredStock = 1;
            ogpassiveSkill4.shootDelay = 0.3f;
            ogpassiveSkill4.stockToConsume = 1;
            ogpassiveSkill4.icon = Resources.Load<GameObject>("Prefabs/CharacterBodies/MageBody").GetComponents<GenericSkill>()[1].skillFamily.defaultSkillDef.icon;
            ogpassiveSkill4.skillDescriptionToken = "The Maniac self destruct his fusion core causing INSANE explosion to enemys near him (may be laggy!)";
            ogpassiveSkill4.skillName = "nuke";
            ogpassiveSkill4.skillNameToken = "Fusion core";
            LoadoutAPI.AddSkillDef(ogpassiveSkill4);

            SkillFamily specialFamily = skillLocator.special.skillFamily;
            specialFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = ogpassiveSkill4,
                unlockableName = "",
                viewableNode = new ViewablesCatalog.Node(ogpassiveSkill4.skillNameToken, false, null)
            };

        }



    }
}
