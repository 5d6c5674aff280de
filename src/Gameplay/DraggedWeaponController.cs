/*
 * What the atomic bomb, the land mine and the gravity field do alike, as NeutralizingDeviceController
 * does: a press on the map while the weapon is selected shows it, it follows the finger once the press
 * has become a move, and the release uses it where it is. Range and air attack come from the weapon table.
 */
using System.Collections.Generic;
using Parameter;
using UnityEngine;

namespace Gameplay
{
    public abstract class DraggedWeaponController : SpecialWeaponController
    {
        protected enum Status { Hide, Attacking, Moving }

        protected Status status;
        protected float aoe;
        protected bool isAttackAir;
        bool isCanUse;
        bool isCanMove;

        protected abstract SpecialWeaponType Type { get; }

        public void Start()
        {
            MouseClickController mouse = SingletonMonoBehaviour<MouseClickController>.Instance;
            mouse.onMouseDownEvent += OnMouseDownEvent;
            mouse.onMouseStayEvent += OnMouseStayEvent;
            mouse.onMouseUpEvent += OnMouseUpEvent;
            mouse.onMouseClickEvent += OnMouseUpEvent;
            aoe = WeaponParameter.Instance.GetWeaponRange((int)Type) / 100f;
            isAttackAir = WeaponParameter.Instance.GetAirAttackStatus((int)Type);
        }

        void OnMouseDownEvent()
        {
            // A hidden weapon is not selected (selecting shows it).
            if (gameObject.activeSelf)
            {
                CustomInvoke(OnMouseDownAction, Time.deltaTime);
            }
        }

        void OnMouseDownAction()
        {
            isCanUse = SingletonMonoBehaviour<WeaponChooseController>.Instance.IsCanUsed();
            if (isCanUse)
            {
                Appear();
                SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.Hide();
            }
        }

        void OnMouseStayEvent()
        {
            if (isCanMove && status == Status.Moving)
            {
                Vector3 screen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
                transform.position = Camera.main.ScreenToWorldPoint(screen);
            }
        }

        void OnMouseUpEvent()
        {
            if (isCanUse && isCanMove && status == Status.Moving)
            {
                isCanUse = false;
                isCanMove = false;
                status = Status.Attacking;
                Use();
            }
        }

        /// <summary>Uses the weapon where it was dropped.</summary>
        protected abstract void Use();

        /// <summary>Shows the weapon under the finger, ready to be dragged.</summary>
        public void Appear()
        {
            status = Status.Moving;
            gameObject.SetActive(true);
        }

        public void EnableMoving()
        {
            isCanMove = true;
        }

        protected void Hide()
        {
            status = Status.Hide;
            isCanUse = false;
            isCanMove = false;
            transform.position = new Vector3(10f, 10f);
            gameObject.SetActive(false);
        }

        public void Reload()
        {
            CustomCancelInvoke();
            Hide();
        }

        /// <summary>The living enemies within range of the position (those in the air only if the weapon reaches them).</summary>
        public static List<EnemyModel> EnemiesInRange(Vector3 position, float range, bool withAir)
        {
            List<EnemyModel> enemies = new List<EnemyModel>();
            foreach (EnemyModel enemy in GameData.Instance.listActiveEnemy)
            {
                Vector2 offset = enemy.transform.position - position;
                if ((withAir || !enemy.IsAir) && offset.sqrMagnitude < range * range)
                {
                    enemies.Add(enemy);
                }
            }
            return enemies;
        }

        /// <summary>Shows the weapon's explosion at the position; the effect hides and goes back to its pool after a second.</summary>
        public static GameObject ShowExplosion(SpecialWeaponType type, Vector3 position)
        {
            SpawnSpecialWeaponEffectController effects = SingletonMonoBehaviour<SpawnSpecialWeaponEffectController>.Instance;
            GameObject effect = effects.Get((int)type);
            effect.transform.position = position;
            effects.CustomInvoke(effect.GetComponent<PoolMemberSpecialWeaponEffectController>().ReturnPool, 1f);
            return effect;
        }
    }
}
