// Boot data, save slots, progress, unlocks and settings (issue 2's jobs).
using System.IO;
using Data;
using Middle;
using Parameter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test boots the game through World, then checks the parameter tables, the save slots
    /// kept in PlayerPrefs or the settings, and often restarts to show that a value survives.
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void BootReadsTheTablesAndWritesSlotZero()
        {
            World.Start();

            // Config's SlotCount of 3 matches the keys that boot writes, slot_0 to slot_2, with no
            // slot_3 past the count.
            Assert.Equal(3, Config.Instance.SlotCount);
            Assert.Equal(22, WorldMapParameter.Instance.GetMapCount());
            Assert.Equal(10, WorldMapParameter.Instance.GetMissionCountInAreas(12));
            Assert.True(WorldMapParameter.Instance.IsFirstMissionOfArea(10));
            Assert.Equal(15, TowerParameter.Instance.GetNumberOfTower());
            Assert.Equal(4, WeaponParameter.Instance.GetNumberOfWeapon());
            Assert.NotNull(EnemyParameterManager.Instance.GetEnemyParameter(13, 2));
            Assert.True(PlayerPrefs.HasKey("slot_0") && PlayerPrefs.HasKey("slot_2"));
            Assert.False(PlayerPrefs.HasKey("slot_3"));
            Assert.StartsWith("Data", World.Run("show Data"));
        }

        [Fact]
        public void ABrokenTableLogsItsPathAndStopsTheReadersAfterIt()
        {
            // The test edits the copied weapon table beside the test binaries, so the finally
            // block must write the original text back or later tests would boot with the broken
            // table.
            string table = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Parameters", "weapon_parameter.csv");
            string good = File.ReadAllText(table);
            try
            {
                // Replacing every "unlock" with "locked" changes the table's text so that reading
                // it fails.
                File.WriteAllText(table, good.Replace("unlock", "locked"));
                string errors = World.Errors(() => World.Start());

                // The errors name both the broken weapon table and the tower table; the tower
                // count still reads 15 while the weapon count drops to 0, and no slot_0 key is
                // written.
                Assert.Contains("Parameters/weapon_parameter.csv", errors);
                Assert.Contains("Parameters/tower_parameter.csv", errors);
                Assert.Equal(15, TowerParameter.Instance.GetNumberOfTower());
                Assert.Equal(0, WeaponParameter.Instance.GetNumberOfWeapon());
                Assert.False(PlayerPrefs.HasKey("slot_0"));
            }
            finally
            {
                File.WriteAllText(table, good);
            }
        }

        [Fact]
        public void ASlotIsLoadedResetAndKeptAcrossARestart()
        {
            World.Start();
            // Reading slot 0 sets Config.IsReadedSlotData, and a fresh slot starts map 0 at
            // ZeroStar.
            Slot slot = ReadWriteData.Instance.ReadSlotData(0);
            Assert.True(Config.Instance.IsReadedSlotData);
            Assert.Equal(MapStatus.ZeroStar, slot.mapStatus[0]);
            // SetMapStatus also takes a star count as an int: 4 on map 0 plus 2 on map 1 gives a
            // total of 6 from GetStarCount.
            UserData.Instance.SetMapStatus(0, 4);
            UserData.Instance.SetMapStatus(1, 2);
            Assert.Equal(6, MiddleDelivery.Instance.GetStarCount());

            // No save call is made, yet after the restart the reread slot still holds TwoStar on
            // map 1, so each set reaches storage on its own.
            World.Restart();
            ReadWriteData.Instance.ReadSlotData(0);
            Assert.Equal(MapStatus.TwoStar, UserData.Instance.GetMapStatus(1));
            // ResetSlotData returns the slot to its fresh state: no stars, map 0 open at ZeroStar
            // and map 1 locked again.
            ReadWriteData.Instance.ResetSlotData(0);

            World.Restart();
            ReadWriteData.Instance.ReadSlotData(0);
            Assert.Equal(0, MiddleDelivery.Instance.GetStarCount());
            Assert.Equal(MapStatus.ZeroStar, UserData.Instance.GetMapStatus(0));
            Assert.Equal(MapStatus.Lock, UserData.Instance.GetMapStatus(1));
            // Slot 3 is one past the three slots, so reading it returns null and logs "Cannot read
            // slot data".
            Assert.Contains("Cannot read slot data", World.Errors(() => Assert.Null(ReadWriteData.Instance.ReadSlotData(3))));
        }

        [Fact]
        public void ALevelResultOnlyRaisesStarsAndOpensTheNextMapAndAnArea()
        {
            World.Start();
            ReadWriteData.Instance.ReadSlotData(0);

            UserData.Instance.SetMapStatus(0, MapStatus.ThreeStar);
            // A lower result after ThreeStar leaves map 0 at ThreeStar; clearing map 0 opens map 1
            // at ZeroStar but map 2 stays locked.
            UserData.Instance.SetMapStatus(0, 1);
            Assert.Equal(MapStatus.ThreeStar, UserData.Instance.GetMapStatus(0));
            Assert.Equal(MapStatus.ZeroStar, UserData.Instance.GetMapStatus(1));
            Assert.Equal(MapStatus.Lock, UserData.Instance.GetMapStatus(2));

            // SetAreaStatus(12) unlocks map 19 and map 12 at ZeroStar but not map 9; map 10 reads
            // as unlocked after the restart.
            UserData.Instance.SetAreaStatus(12);
            Assert.True(UserData.Instance.HasUnlockedMap(19));
            Assert.False(UserData.Instance.HasUnlockedMap(9));
            Assert.Equal(MapStatus.ZeroStar, UserData.Instance.GetMapStatus(12));

            World.Restart();
            ReadWriteData.Instance.ReadSlotData(0);
            Assert.Equal(MapStatus.ThreeStar, UserData.Instance.GetMapStatus(0));
            Assert.True(UserData.Instance.HasUnlockedMap(10));
        }

        [Fact]
        public void UnlocksAreKeptAcrossARestart()
        {
            World.Start();
            ReadWriteData.Instance.ReadSlotData(0);
            // On a fresh slot tower 9 and weapon 2 start locked.
            Assert.False(MiddleDelivery.Instance.GetUnlockTowerStatus(9));
            Assert.False(MiddleDelivery.Instance.GetUnlockWeaponStatus(2));

            UserData.Instance.SetTowerLockStatus(9, true);
            UserData.Instance.SetWeaponLockStatus(2);
            UserData.Instance.SetMapThemeLockStatus(1);
            // WriteDataUnlockUlti2(3) stores a flag for tower id 3, which
            // CheckIfTowerHasUnlockUlti2 later reads back through a TowerModel whose Id is 3.
            ReadWriteData.Instance.WriteDataUnlockUlti2(3);
            // Index 15, equal to the table's tower count of 15, is rejected with an "out of range"
            // error.
            Assert.Contains("out of range", World.Errors(() => UserData.Instance.SetTowerLockStatus(15, true)));

            World.Restart();
            ReadWriteData.Instance.ReadSlotData(0);
            Assert.True(MiddleDelivery.Instance.GetUnlockTowerStatus(9));
            Assert.True(MiddleDelivery.Instance.GetUnlockWeaponStatus(2));
            // Only the named entries change: weapon 3 and map theme 2 stay locked.
            Assert.False(MiddleDelivery.Instance.GetUnlockWeaponStatus(3));
            Assert.True(UserData.Instance.GetMapThemeLockStatus(1));
            Assert.False(UserData.Instance.GetMapThemeLockStatus(2));
            Assert.True(ReadWriteData.Instance.ReadDataUnlockUlti2(3));
            Gameplay.TowerModel tower = new GameObject("tower").AddComponent<Gameplay.TowerModel>();
            tower.Id = 3;
            Assert.True(UserData.Instance.CheckIfTowerHasUnlockUlti2(tower));
        }

        [Fact]
        public void SettingsPersist()
        {
            World.Start();
            Assert.True(Config.Instance.Music && Config.Instance.Sound && Config.Instance.Vibration);

            // The Music and Vibation setters write through to Config and survive the restart,
            // while Sound, left untouched, stays on.
            MiddleDelivery.Instance.Music = false;
            MiddleDelivery.Instance.Vibation = false;

            World.Restart();
            Assert.False(Config.Instance.Music);
            Assert.True(MiddleDelivery.Instance.Sound);
            Assert.False(Config.Instance.Vibration);
        }
    }
}
