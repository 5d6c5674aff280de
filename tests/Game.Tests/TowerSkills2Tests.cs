// Tower skills, second part (issue 12's jobs): the enhancer's buff on its neighbours, glue and toxic smoke, the beam towers.
using System.Linq;
using System.Reflection;
using Gameplay;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TowerSkills2Tests
    {
        /// <summary>A battle with the given towers in the bar and money to build them.</summary>
        static void Battle(params int[] towers)
        {
            TowersTests.Battle(1, towers);
            GameData.Instance.Money = 5000;
        }

        static TowerModel Build(int slot, float x, float y = -1.5f)
        {
            TowersTests.Drag(slot, x, y);
            World.Run("wait 1.1");
            return GameData.Instance.ListActiveTower.Last();
        }

        [Fact]
        public void TheEnhancerBoostsItsAttackingNeighboursDamageAndDoublesItDuringHellfire()
        {
            Battle(0, 9, 7);
            TowerModel gatling = Build(0, 0), enhancer = Build(1, 1.2f);
            Assert.Equal(13, gatling.DamageRound);   // 12 plus the 10% of its link to the enhancer
            World.Run("wait 2.5");
            Assert.Equal(14, gatling.DamageRound);   // and the enhancer's 10%
            Assert.False(enhancer.BuffsHolder.TryGetBuffValue("DamageIncrementCommon", out _));
            World.Run("wait 18", "click " + enhancer.name, "move 4.5 -1", "click Canvas/UpgradeTowerPopup/Panel/Hellfire", "wait 2");
            Assert.True(enhancer.isUsingHellFire);
            Assert.Equal(16, gatling.DamageRound);   // 12 plus 10% and the enhancer's hellfire 20%
        }

        [Fact]
        public void TheGlueTowersShotLeavesGlueOnItsTargetThatFollowsItWhileItIsSlowed()
        {
            Battle(10, 7);
            Build(0, 0);
            EnemyModel brute = TowersTests.Put(3, 0, 18f);
            World.Run("wait 1");
            GlueEffectController glue = Object.FindObjectOfType<GlueEffectController>();
            Assert.True(brute.BuffsHolder.TryGetBuffValue(BuffConstants.SlowCommon, out float slow));
            Assert.Equal(50f, slow);
            World.Run("wait 0.5");
            Assert.InRange(Vector3.Distance(brute.transform.position, glue.transform.position), 0f, 0.05f);   // a frame behind at most
            Assert.Contains("Smudge2", World.Run("show"));
        }

        [Fact]
        public void AToxicCloudSlowsEnemiesInsideItTillTheyLeaveAndGoesAfterItsTime()
        {
            Battle(11, 7);
            TowerModel toxic = Build(0, 0);
            EnemyModel brute = TowersTests.Put(3, 0, 18f);
            World.Run("wait 0.6");
            ToxicSmokeController cloud = Object.FindObjectOfType<ToxicSmokeController>();
            toxic.GetComponent<TowerAttackSingleTargetController>().enabled = false;   // no more shots: only the cloud slows now
            float health = brute.HealthController.CurrentHealth;
            World.Run("wait 1.6");   // past the shot's own 1 s slow
            Assert.InRange(health - brute.HealthController.CurrentHealth, 10f, 15f);   // the cloud's 15 a second while the brute is in it
            Assert.True(brute.BuffsHolder.TryGetBuffValue(BuffConstants.SlowCommon, out float slow));
            Assert.Equal(10f, slow);
            World.Run("wait 0.6");
            Assert.False(brute.BuffsHolder.TryGetBuffValue(BuffConstants.SlowCommon, out _));
            Assert.True(cloud.gameObject.activeSelf);
            World.Run("wait 1");
            Assert.False(cloud.gameObject.activeSelf);

            // A shell reused from the pool lays its own shot's damage: during a hellfire, the hellfire damage.
            toxic.GetComponent<TowerAttackSingleTargetController>().enabled = true;
            World.Run("wait 17");
            TowersTests.Hellfire(toxic);
            Assert.True(toxic.isUsingHellFire);
            TowersTests.Put(3, 0, 18f);
            EnemySkillsTests.Until(() => Object.FindObjectOfType<ToxicSmokeController>() != null, 3);
            ToxicSmokeController hellfireCloud = Object.FindObjectOfType<ToxicSmokeController>();
            Assert.Equal(22, typeof(ToxicSmokeController).GetField("damageRound", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hellfireCloud));
        }

        /// <summary>Checks that the tower's beam is on and ends on the target.</summary>
        static void BeamOn(TowerModel tower, EnemyModel target)
        {
            LineRenderer beam = tower.transform.Find("Beam").GetComponent<LineRenderer>();
            Assert.True(beam.gameObject.activeSelf);
            Assert.InRange(Vector3.Distance(target.transform.position, beam.GetPosition(1)), 0f, 0.05f);   // a frame behind at most
        }

        /// <summary>Waits till the tower's beam goes off as its target leaves its range, then checks the target is hurt no more.</summary>
        static void BeamOutOfRange(TowerModel tower, EnemyModel target, float seconds)
        {
            GameObject beam = tower.transform.Find("Beam").gameObject;
            for (int i = 0; i < 40 && beam.activeSelf; i++) World.Run("wait 0.5");
            Assert.False(beam.activeSelf);   // out of range
            float health = target.HealthController.CurrentHealth;
            World.Run("wait " + seconds);
            Assert.Equal(health, target.HealthController.CurrentHealth);
        }

        [Fact]
        public void TheLasersBeamHurtsItsTargetWhileInRangeAndStopsWhenItLeaves()
        {
            Battle(6, 7);
            TowerModel laser = Build(0, 0);
            EnemyModel brute = TowersTests.Put(3, 0, 18f);
            World.Run("wait 1");
            BeamOn(laser, brute);
            float health = brute.HealthController.CurrentHealth;
            Assert.InRange(health, 300f, 390f);
            BeamOutOfRange(laser, brute, 1);
            Assert.InRange(brute.HealthController.CurrentHealth, 1f, health - 100);
        }

        [Fact]
        public void TheTeslasShotsRunAlongItsElectricBeamWhileItsTargetIsInRange()
        {
            Battle(4, 7);
            TowerModel tesla = Build(0, 0);
            EnemyModel brute = TowersTests.Put(3, 0, 18f);
            World.Run("wait 1");
            BeamOn(tesla, brute);
            LineRenderer arcs = tesla.GetComponentInChildren<ElectricAnimation>().GetComponent<LineRenderer>();
            Assert.True(arcs.enabled);
            Assert.InRange(brute.HealthController.CurrentHealthPercentage, 50f, 99f);   // a shot or two landed
            BeamOutOfRange(tesla, brute, 1.5f);
            Assert.False(arcs.enabled);
        }

        [Fact]
        public void TheLightningsBoltKillsItsTargetAndThenGoesOut()
        {
            Battle(12, 7);
            TowerModel lightning = Build(0, 0);
            EnemyModel trooper = TowersTests.Put(1, 0, 14f);
            LineRenderer bolt = lightning.GetComponentInChildren<Lighting>().GetComponent<LineRenderer>();
            World.Run("wait 0.5");
            Assert.True(bolt.enabled);
            for (int i = 0; i < 20 && GameData.Instance.listActiveEnemy.Contains(trooper); i++) World.Run("wait 0.5");
            Assert.DoesNotContain(trooper, GameData.Instance.listActiveEnemy);
            World.Run("wait 0.1");
            Assert.False(bolt.enabled);
        }
    }
}
