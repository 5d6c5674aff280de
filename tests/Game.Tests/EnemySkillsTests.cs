// Enemy skills, bosses and minions, diamond drops and the new-enemy cards (issue 13's jobs).
using System.Collections.Generic;
using System.Linq;
using Gameplay;
using Middle;
using Parameter;
using UnityEngine;
using Xunit;
using static Game.Tests.BattleTests;

namespace Game.Tests
{
    /// <summary>
    /// Checks enemy skills, bosses, minions, diamond drops and the first-sighting enemy cards in
    /// battles started by BattleTests.Battle, placing enemies with BattleTests.Put and moving time
    /// on with World.Run waits. Hit deals direct damage, Tower builds the tower bar's first tower
    /// at a point, and Until polls a condition in 0.1 s steps so skill timings are asserted as
    /// ranges. Buffs are looked up by key in the enemy's or tower's BuffsHolder. Drops changes the
    /// enemy parameter table in place, so enemies of ids 1 to 3 spawned after it use the new drop
    /// values.
    /// </summary>
    public class EnemySkillsTests
    {
        /// <summary>An enemy put on gate 0's path some seconds before its end.</summary>
        static EnemyModel Put(int id, float secondsToEnd, int gate = 0) { return BattleTests.Put(id, gate, secondsToEnd); }

        /// <summary>
        /// The same amount is passed as both damage values, as KillAll does with a million.
        /// </summary>
        static void Hit(EnemyModel enemy, int damage) { enemy.ProcessDamage("SlowCommon", damage, damage, 0, 0); }

        /// <summary>Drags the bar's first tower to a point (it lands 0.8 above the finger) and waits for it to be built.</summary>
        internal static TowerModel Tower(float x, float y)
        {
            // The finger is moved 0.8 below the target so the tower lands on it; 3 s let it be
            // built.
            World.Run("press Canvas/TowerBar/Slot0", "move " + x + " " + (y - 0.8f), "wait 0.1", "release", "wait 3");
            // Returns the newest active tower, taken to be the one just built.
            return GameData.Instance.ListActiveTower.Last();
        }

        static bool Has(EnemyModel enemy, string buff) { return enemy.BuffsHolder.ContainsBuffKey(buff); }

        /// <summary>
        /// Gives 0 for a missing buff, so an assertion of 0 can't tell a missing buff from a zero
        /// one.
        /// </summary>
        static float Value(BuffsHolder buffs, string buff) { float value; return buffs.TryGetBuffValue(buff, out value) ? value : 0; }

        [Fact]
        public void AnEnemyKindMetForTheFirstTimeShowsItsCardWhichOpensItsNameAndDescription()
        {
            Battle(1);
            Put(9, 20);
            // Putting enemy 9 on the map is enough to mark it as met.
            Assert.True(UnlockedEnemies.EnemyAppeared(9));
            Assert.Contains("Card9", World.Run("show Canvas/NewEnemies/Cards"));
            World.Run("click Canvas/NewEnemies/Cards/Card9");
            string popup = World.Run("show Canvas/NewEnemies/NewEnemyPopup").Replace("\r", "");
            Assert.Contains("Name  [Text text=Shade]", popup);
            Assert.Contains("[Text text=Dodges some attacks\nSkill: Dodge]", popup);
            Assert.Contains("sprite=avatar_enemy_9", popup);
            Assert.Equal(120f, ((RectTransform)GameObject.Find("Canvas/NewEnemies/NewEnemyPopup/Avatar").transform).sizeDelta.x, 1);
            // Opening a card removes it from the row.
            Assert.DoesNotContain("Card9", World.Run("show Canvas/NewEnemies/Cards"));
            World.Run("click Canvas/NewEnemies/NewEnemyPopup/Close");
            Assert.Contains("no active object", World.Run("show Canvas/NewEnemies/NewEnemyPopup"));

            // A second enemy 9 shows no card, as the kind was already met.
            Put(9, 20);
            Assert.DoesNotContain("Card9", World.Run("show Canvas/NewEnemies/Cards"));
            World.Run("click Canvas/Pause");
            // Pausing hides the card row.
            Assert.Contains("no active object", World.Run("show Canvas/NewEnemies/Cards"));
        }

        [Fact]
        public void AMedicHealsHurtNeighboursOnItsCooldown()
        {
            Battle(1);
            Put(8, 20);
            EnemyModel trooper = Put(1, 20);
            World.Run("wait 0.5");
            // The hit lands half a second after placement; the trooper is at 70 a moment later.
            Hit(trooper, 100);
            World.Run("wait 0.1");
            Assert.Equal(70f, trooper.HealthController.CurrentHealth);
            // Still 70 at 8.1 s after placement, then 90 by 8.7 s: the medic's heal of 20 comes
            // between the two.
            World.Run("wait 7.5");
            Assert.Equal(70f, trooper.HealthController.CurrentHealth);
            World.Run("wait 0.6");
            Assert.Equal(90f, trooper.HealthController.CurrentHealth);
        }

        [Fact]
        public void AShadeDodgesForAWhileFromItsFirstHitThenOnItsCooldown()
        {
            Battle(1);
            EnemyModel shade = Put(9, 20);
            Hit(shade, 10);
            // The first hit starts Dodge at 30 and shows its effect.
            Assert.Equal(30f, Value(shade.BuffsHolder, "Dodge"));
            Assert.Contains("DodgeEffect", World.Run("show SpawnEnemy"));
            // Dodge is off 2.1 s after the hit and on again by 6.1 s.
            World.Run("wait 2.1");
            Assert.False(Has(shade, "Dodge"));
            Assert.DoesNotContain("DodgeEffect", World.Run("show SpawnEnemy"));
            World.Run("wait 4");
            Assert.True(Has(shade, "Dodge"));
            int misses = 0;
            for (int i = 0; i < 100; i++) Hit(shade, 0);
            misses = GameObject.Find("Pools/BloodMsgs").GetComponentsInChildren<TextMesh>().Count(t => t.text == "miss");
            // 100 zero-damage hits must give between 15 and 45 "miss" texts, a band around 30 in
            // 100 that allows for chance.
            Assert.InRange(misses, 15, 45);
        }

        [Fact]
        public void ASprinterShedsSlowsWhileAtCriticalHealth()
        {
            Battle(1);
            EnemyModel sprinter = Put(10, 20);
            // A 50 slow for 10000; after 100 damage it still holds.
            sprinter.SetSlow("SlowCommon", 10000, 50);
            Hit(sprinter, 100);
            World.Run("wait 0.1");
            Assert.True(Has(sprinter, "SlowCommon"));
            // After 150 damage in all the slow is shed, and a new one is refused at once.
            Hit(sprinter, 50);
            World.Run("wait 0.1");
            Assert.False(Has(sprinter, "SlowCommon"));
            sprinter.SetSlow("SlowCommon", 10000, 50);
            Assert.False(Has(sprinter, "SlowCommon"));
            // Three seconds later a slow sticks again.
            World.Run("wait 3");
            sprinter.SetSlow("SlowCommon", 10000, 50);
            World.Run("wait 0.1");
            Assert.True(Has(sprinter, "SlowCommon"));
        }

        [Fact]
        public void AGuardianRaisesItsShieldBelowItsHealthThreshold()
        {
            Battle(1);
            EnemyModel guardian = Put(12, 20);
            Hit(guardian, 400);
            // 400 damage is not enough to raise the shield; 100 more brings 500 armour.
            Assert.False(Has(guardian, "PerfectDefense"));
            Hit(guardian, 100);
            Assert.Equal(500f, guardian.HealthController.CurrentArmor);
            Hit(guardian, 300);
            // With the shield up, a further 300 damage leaves 200 health.
            Assert.Equal(200f, guardian.HealthController.CurrentHealth);
            World.Run("wait 2.1");
            Assert.False(Has(guardian, "PerfectDefense"));
            // With the shield gone after 2.1 s, a 10 hit comes straight off health, 200 to 190.
            Hit(guardian, 10);
            Assert.Equal(190f, guardian.HealthController.CurrentHealth);
        }

        [Fact]
        public void ACarrierReleasesItsMinionsOnItsGateOnItsCooldown()
        {
            Battle(1);
            // Without the long slow the carrier would reach its end after 13 s, before the 15 s at
            // which its minions come.
            Put(13, 13, 1).SetSlow("SlowCommon", 20000, 50);
            Assert.Equal(1, SpawnEnemy.Current.currentGateEnemy13);
            World.Run("wait 14.8");
            Assert.Single(GameData.Instance.listActiveEnemy);
            World.Run("wait 0.3");
            // Between 14.8 s and 15.1 s three enemies of id 0 appear on the carrier's gate 1.
            Assert.Equal(3, GameData.Instance.listActiveEnemy.Count(e => e.Id == 0 && e.Gate == 1));
        }

        [Fact]
        public void AHurtDisruptorWeakensTheNearestAttackingTower()
        {
            Battle(1);
            GameData.Instance.Money = 10000;
            TowerModel tower = Tower(-3f, 2.5f);
            EnemyModel disruptor = Put(14, 25);
            // The tower is weakened between 5 and 8 s after the disruptor is put down.
            Assert.InRange(Until(() => tower.BuffsHolder.ContainsBuffKey("DamageDecrementCommon"), 10), 5f, 8f);
            // Health under 500 shows the tower has already hit the disruptor.
            Assert.True(disruptor.HealthController.CurrentHealth < 500);
            Assert.Equal(50f, Value(tower.BuffsHolder, "DamageDecrementCommon"));
            Assert.Contains("ExhaustDamageObject(Clone)", World.Run("show"));
            World.Run("wait 3.2");
            // The 50 weakening is gone within 3.2 s.
            Assert.False(tower.BuffsHolder.ContainsBuffKey("DamageDecrementCommon"));
        }

        [Fact]
        public void ANeutralisedDisruptorWaitsItsWholeNewCooldownBeforeItWeakensATowerAgain()
        {
            Battle(1, BattleLevel.Nightmare);
            GameData.Instance.Money = 10000;
            TowerModel tower = Tower(-3f, 2.5f);
            EnemyModel disruptor = Put(14, 25);
            // Waits for the first weakening before neutralising the disruptor.
            Until(() => tower.BuffsHolder.ContainsBuffKey("DamageDecrementCommon"), 10);
            disruptor.SetSlow("SlowCommon", 60000, 90);   // it stays by the tower, which keeps hitting it
            World.Run("wait 3.2");
            // Clearing happens after the first weakening has run out.
            new GameObject("Tower").AddComponent<TowerSkillClearEnemyBuff>().ClearEnemyBuff(disruptor);
            // its new 12 s cooldown from the neutralising, then its 5 s wind-up, though the tower's hits go on
            Assert.InRange(Until(() => tower.BuffsHolder.ContainsBuffKey("DamageDecrementCommon"), 20), 16.8f, 17.2f);
        }

        /// <summary>Waits up to some seconds for a condition; the seconds it took.</summary>
        internal static float Until(System.Func<bool> condition, float most)
        {
            // A float count of 0.1 steps is not exact, so callers compare with ranges or one
            // decimal place.
            float seconds = 0;
            // Each step runs the game for 0.1 s before checking again.
            for (; seconds < most && !condition(); seconds += 0.1f) World.Run("wait 0.1");
            // If the condition never holds the result is about most, which falls outside the
            // callers' ranges.
            return seconds;
        }

        [Theory]
        [InlineData(15, "Silent", 1, "Boss1DamageObject")]
        [InlineData(18, "DamageDecrementCommon", 30, "ExhaustDamageObject")]
        public void TheOverlordSilencesAndTheMothershipsDronesWeakenTheNearestTowerInRange(int boss, string buff, float value, string mark)
        {
            Battle(1);
            GameData.Instance.Money = 10000;
            // The far tower is at the map's left, the near one close to the path near gate 0's
            // end.
            TowerModel far = Tower(-4.5f, 3f);
            TowerModel near = Tower(1.5f, 1.5f);
            Put(boss, 25);
            // The near tower gets the buff between 10 and 14 s after the boss appears, with the
            // boss's value.
            Assert.InRange(Until(() => near.BuffsHolder.ContainsBuffKey(buff), 16), 10f, 14f);
            Assert.Equal(value, Value(near.BuffsHolder, buff));
            // Only the nearest tower in range is hit; the far one keeps no buff.
            Assert.False(far.BuffsHolder.ContainsBuffKey(buff));
            Assert.Contains(mark + "(Clone)", World.Run("show"));
            // Buff and mark are gone within 5.1 s.
            World.Run("wait 5.1");
            Assert.False(near.BuffsHolder.ContainsBuffKey(buff));
            Assert.DoesNotContain(mark + "(Clone)", World.Run("show"));
        }

        [Theory]
        [InlineData(15)]
        [InlineData(20)]
        public void ABossKilledDuringItsAttackAttacksAgainWhenItComesBack(int boss)
        {
            Battle(1);
            GameData.Instance.Money = 10000;
            Tower(1.5f, 1.5f);
            Tower(3f, 1.5f);
            // The boss's skill sound marks the moment of its attack.
            AudioSource skill = GameObject.Find("EnemySoundManager/Skill" + boss).GetComponent<AudioSource>();
            EnemyModel first = Put(boss, 30);
            float attack = Until(() => skill.isPlaying, 20);
            // BattleTests.Kill removes the boss during its attack.
            Kill(first);
            World.Run("wait 2");
            // Put hands back the very same EnemyModel, so the enemy object is reused.
            Assert.Same(first, Put(boss, 30));
            // The reused boss attacks after the same delay as the first time, to one decimal
            // place, so its skill timer restarts.
            Assert.Equal(attack, Until(() => skill.isPlaying, 20), 1);
        }

        [Fact]
        public void TheDestroyersProjectileTakesTheNearestTowerOffTheMap()
        {
            Battle(1);
            GameData.Instance.Money = 10000;
            TowerModel tower = Tower(1.5f, 1.5f);
            Put(20, 30);
            // At 14 s the tower is tapped so its popup is open when the projectile lands.
            World.Run("wait 14");
            TowersTests.Tap(tower);   // its popup is open when the projectile lands
            // The tower is gone between 15 and 17 s after the boss appears.
            Assert.InRange(14f + Until(() => GameData.Instance.ListActiveTower.Count == 0, 18), 15f, 17f);
            Assert.DoesNotContain("Boss6Minion(Clone)", World.Run("wait 0.2", "show"));
            Assert.Contains("BulletExplosion_6", World.Run("show"));
            // The popup closes with the tower.
            Assert.Contains("no active object", World.Run("show Canvas/UpgradeTowerPopup/Panel"));
            int money = GameData.Instance.Money;
            World.Run(TowersTests.Panel + "Sell", TowersTests.Panel + "Sell", "wait 0.1");
            // Two Sell clicks after the tower is gone leave money unchanged.
            Assert.Equal(money, GameData.Instance.Money);

            // A tower sold while the Destroyer winds up its attack on it is not hit once more in its pool.
            Battle(1);
            GameData.Instance.Money = 10000;
            tower = Tower(1.5f, 1.5f);
            Put(20, 30);
            World.Run("wait 15.3");
            TowersTests.Tap(tower);
            // The tower is sold at 15.3 s, during the boss's wind-up, then 3 s pass.
            World.Run(TowersTests.Panel + "Sell", TowersTests.Panel + "Sell", "wait 3");
            // Each Tower call returns the newest active tower, so the same object twice would mean
            // the second build added none.
            Assert.NotSame(Tower(-4.5f, 3f), Tower(-3f, 2.5f));
        }

        [Fact]
        public void TheHiveQueenReleasesRunnersOnItsGateOnItsTimer()
        {
            Battle(1);
            // The slow keeps the queen on the map past its 19 s to the end.
            Put(16, 19, 1).SetSlow("SlowCommon", 20000, 50);
            World.Run("wait 12.4");
            Assert.Single(GameData.Instance.listActiveEnemy);
            World.Run("wait 1.9");
            // Between 12.4 s and 14.3 s three runners of id 2 appear on gate 1.
            Assert.Equal(3, GameData.Instance.listActiveEnemy.Count(e => e.Id == 2 && e.Gate == 1));
        }

        [Fact]
        public void TheJuggernautHalvesTheDamageItTakesForAWhile()
        {
            Battle(1);
            EnemyModel boss = Put(17, 25);
            World.Run("wait 12.6");
            Hit(boss, 100);
            // At 12.6 s a 100 hit costs only 50 health; 4 s later another 100 hit costs all 100,
            // 4950 to 4850.
            Assert.Equal(4950f, boss.HealthController.CurrentHealth);
            World.Run("wait 4");
            Hit(boss, 100);
            Assert.Equal(4850f, boss.HealthController.CurrentHealth);
        }

        [Fact]
        public void TheWarlordSpeedsUpWhileItsSkillIsOn()
        {
            Battle(1);
            EnemyModel boss = Put(19, 25);
            World.Run("wait 7.9");
            // At 7.9 s the boss still moves at normal speed.
            Assert.Equal(1f, boss.MovementController.Tween.timeScale, 2);
            World.Run("wait 0.2");
            Assert.Equal(0.5f, Value(boss.BuffsHolder, "Boss5"));
            // At 8.1 s the Boss5 buff is 0.5 and its tween runs at 2.11.
            Assert.Equal(2.11f, boss.MovementController.Tween.timeScale, 2);
            World.Run("wait 4");
            Assert.False(Has(boss, "Boss5"));
            // Four seconds later the buff is gone and speed is back to 1.
            Assert.Equal(1f, boss.MovementController.Tween.timeScale, 2);
        }

        [Fact]
        public void TheTitanIgnoresSlowsAndArmoursOnItsTimerUntilNeutralised()
        {
            Battle(1);
            EnemyModel boss = Put(21, 25);
            boss.SetSlow("SlowCommon", 10000, 50);
            World.Run("wait 0.1");
            // The slow leaves the Titan's speed at 1.
            Assert.Equal(1f, boss.MovementController.Tween.timeScale);
            World.Run("wait 10.1");
            // By 10.2 s it has 500 armour and its effect shows.
            Assert.Equal(500f, boss.HealthController.CurrentArmor);
            Assert.Contains("ArmorEffect", World.Run("show SpawnEnemy"));
            World.Run("wait 1");
            // Neutralising at 11.2 s takes the armour to 0 and hides the effect.
            new GameObject("Tower").AddComponent<TowerSkillClearEnemyBuff>().ClearEnemyBuff(boss);
            Assert.Equal(0f, boss.HealthController.CurrentArmor);
            Assert.DoesNotContain("ArmorEffect", World.Run("show SpawnEnemy"));
            World.Run("wait 9.5");
            // No PerfectDefense at 20.7 s, back by 21.3 s, about 10 s after the neutralising.
            Assert.False(Has(boss, "PerfectDefense"));
            World.Run("wait 0.6");
            Assert.True(Has(boss, "PerfectDefense"));
        }

        [Fact]
        public void NeutralisingAShadeEndsItsDodgeAndRestartsItsCooldown()
        {
            Battle(1);
            EnemyModel shade = Put(9, 20);
            Hit(shade, 10);
            World.Run("wait 3");
            // The message goes to every script on the shade, passing 2; none is required to handle
            // it.
            shade.SendMessage("StopSkillImmediately", 2, SendMessageOptions.DontRequireReceiver);
            World.Run("wait 7.9");
            // After the stop, Dodge stays off until between 10.9 and 11.1 s after the hit.
            Assert.False(Has(shade, "Dodge"));
            World.Run("wait 0.2");
            Assert.True(Has(shade, "Dodge"));
            // Clearing the buffs ends the dodge at once and hides its effect.
            new GameObject("Tower").AddComponent<TowerSkillClearEnemyBuff>().ClearEnemyBuff(shade);
            Assert.False(Has(shade, "Dodge"));
            Assert.DoesNotContain("DodgeEffect", World.Run("show SpawnEnemy"));
        }

        [Fact]
        public void BossesFiveToSevenEndTheLastWaveOfMissions17To19OnEveryLevel()
        {
            World.Start();
            for (int boss = 19; boss <= 21; boss++)
            {
                foreach (BattleLevel level in new[] { BattleLevel.Normal, BattleLevel.Hard, BattleLevel.Nightmare })
                {
                    // Maps 16 to 18 are paired with bosses 19 to 21 by boss - 3, each on every
                    // level.
                    Battle(boss - 3, level, false);
                    // The last enemy of the last wave, TotalWave - 1, must be that map's boss.
                    Assert.Equal(boss, GameData.Instance.GetListEnemyWithWave(GameData.Instance.TotalWave - 1).Last().id);
                }
            }
        }

        [Fact]
        public void ABossThatDiesPaysShakesTheCameraAndPlaysItsSounds()
        {
            Battle(1);
            EnemyModel boss = Put(15, 20);
            // Putting the boss down plays its spawn sound.
            Assert.Contains("BossSpawn15  [AudioSource isPlaying=True", World.Run("show EnemySoundManager"));
            int money = GameData.Instance.Money;
            // At 3700 damage BossDeath15 already plays; the further 1000 kills it.
            Hit(boss, 3700);
            World.Run("wait 0.1");
            Assert.Contains("BossDeath15  [AudioSource isPlaying=True", World.Run("show EnemySoundManager"));
            Hit(boss, 1000);
            // The kill pays 150, shakes the camera and plays Dead15.
            Assert.Equal(money + 150, GameData.Instance.Money);
            Assert.True(CameraController.Instance.isShaking);
            Assert.Contains("Dead15  [AudioSource isPlaying=True", World.Run("show EnemySoundManager"));
        }

        /// <summary>The table's drop chance and amounts for enemies 1 to 3, made sure.</summary>
        static void Drops(int percent, int amount)
        {
            for (int id = 1; id <= 3; id++)
            {
                Enemy enemy = EnemyParameterManager.Instance.GetEnemyParameter(id, 0);
                enemy.dropDiamondPercent = percent;
                // Minimum and maximum set alike make the drop size fixed; 0 percent never drops,
                // 100 always.
                enemy.dropDiamondAmountMin = enemy.dropDiamondAmountMax = amount;
            }
        }

        [Fact]
        public void ADyingEnemyDropsDiamondsByItsTableWhichATapCollects()
        {
            Battle(1);
            Drops(0, 4);
            Hit(Put(1, 20), 1000);
            // At 0 percent the kill leaves no diamond.
            Assert.Contains("no active object", World.Run("show DroppedDiamond(Clone)"));
            Drops(100, 4);
            Hit(Put(1, 20), 1000);
            // After 1.1 s the dropped diamond is tapped to collect it.
            World.Run("wait 1.1", "click DroppedDiamond(Clone)");
            Assert.Equal(4, GameData.Instance.ColectedDiamonds);
            Assert.Contains("[TextMesh text=+4]", World.Run("show DroppedDiamond(Clone)"));
            // The diamond and its +4 text are gone a second later.
            Assert.Contains("no active object", World.Run("wait 1", "show DroppedDiamond(Clone)"));
        }

        [Fact]
        public void DiamondsLeftOnTheMapAreCollectedAtVictoryAndBanked()
        {
            Battle(1);
            int bank = Config.Instance.NumberDiamond;
            Drops(100, 2);
            // Enemy 0 drops nothing, which is why only ids above 0 are counted below.
            EnemyParameterManager.Instance.GetEnemyParameter(0, 0).dropDiamondPercent = 0;
            World.Run("click Canvas/UITest/NextWave", "click Canvas/UITest/NextWave", "click Canvas/UITest/NextWave", "wait 7");
            // Counted before the kills, since dead enemies leave the list.
            int killed = GameData.Instance.listActiveEnemy.Count(e => e.Id > 0);
            foreach (EnemyModel enemy in GameData.Instance.listActiveEnemy.ToArray()) Hit(enemy, 100000);
            World.Run("wait 1.5");
            Assert.True(GameData.Instance.IsGameOver);
            // Diamonds left on the map are collected at the victory without taps, 2 per counted
            // enemy.
            Assert.Equal(2 * killed, GameData.Instance.ColectedDiamonds);
            World.Run("wait 8");
            // Eight seconds later they are banked on top of the earlier total.
            Assert.Equal(bank + 2 * killed, Config.Instance.NumberDiamond);
        }
    }
}
