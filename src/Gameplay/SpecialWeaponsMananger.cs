/*
 * Creates and keeps one instance each of the atomic bomb, land mine, gravity field and
 * neutralizing device controllers from their prefabs. Each Get method instantiates its prefab on
 * first use and returns the same instance afterwards. Reload resets the atomic bomb, gravity field
 * and neutralizing device instances that exist. EnableMoving forwards to the controller of the
 * weapon type chosen in GameData when Start ran.
 */
using UnityEngine;

namespace Gameplay
{
    public class SpecialWeaponsMananger : SingletonMonoBehaviour<SpecialWeaponsMananger>
    {
        [SerializeField]
        AtomicBoomController atomicBoomPrefab;

        [SerializeField]
        LandMineController landMinePrefab;

        [SerializeField]
        GravityFieldController gravityFieldPrefab;

        [SerializeField]
        NeutralizingDeviceController neutralizingDevicePrefab;

        AtomicBoomController _atomicBoom;
        LandMineController _landMine;
        GravityFieldController _gravityField;
        NeutralizingDeviceController _neutralizingDevice;

        SpecialWeaponType specialWeaponSelected;

        public void Start()
        {
            // The weapon ID from GameData is read once, so later changes to it are not seen by
            // EnableMoving.
            specialWeaponSelected = (SpecialWeaponType)GameData.Instance.WeaponId;
        }

        public AtomicBoomController GetAtomicBoom()
        {
            // Unity's null check also treats a destroyed instance as null, so a new one is created
            // in that case.
            if (_atomicBoom == null)
            {
                _atomicBoom = Instantiate(atomicBoomPrefab);
            }
            return _atomicBoom;
        }

        public LandMineController GetLandMine()
        {
            if (_landMine == null)
            {
                _landMine = Instantiate(landMinePrefab);
            }
            return _landMine;
        }

        public GravityFieldController GetGravityField()
        {
            if (_gravityField == null)
            {
                _gravityField = Instantiate(gravityFieldPrefab);
            }
            return _gravityField;
        }

        public NeutralizingDeviceController GetNeutralizingDevice()
        {
            if (_neutralizingDevice == null)
            {
                _neutralizingDevice = Instantiate(neutralizingDevicePrefab);
            }
            return _neutralizingDevice;
        }

        public void Reload()
        {
            // Only instances that have been created and still exist are reloaded; the land mine is
            // not included here.
            if (_atomicBoom)
            {
                _atomicBoom.Reload();
            }
            if (_gravityField)
            {
                _gravityField.Reload();
            }
            if (_neutralizingDevice)
            {
                _neutralizingDevice.Reload();
            }
        }

        public void EnableMoving()
        {
            // The matching Get method must have run first, since each field is only assigned
            // there. Weapon types not listed in the switch do nothing.
            switch (specialWeaponSelected)
            {
                case SpecialWeaponType.AtomicBomb:
                    _atomicBoom.EnableMoving();
                    break;
                case SpecialWeaponType.LandMine:
                    _landMine.EnableMoving();
                    break;
                case SpecialWeaponType.GravityField:
                    _gravityField.EnableMoving();
                    break;
                case SpecialWeaponType.NeutralizingDevice:
                    _neutralizingDevice.EnableMoving();
                    break;
            }
        }
    }
}
