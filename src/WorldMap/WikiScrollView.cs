/*
 * Scrolling lists of wiki item buttons, one per tab. On the first Enable, a list clones its
 * template button item0 once per item under the same parent, then registers the members with the
 * toggle group. Later Enables skip this step. Every Enable activates the list and, after a delay,
 * reselects the button at itemSelectedId, which fills the detail panel. Towers and weapons number
 * their buttons from 0 to count-1, while enemies use a filtered id list, so only enemies already
 * seen appear.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WorldMap
{
    public class WikiScrollViewEnemyController : WikiScrollView
    {
        private UIScrollView uIScrollView;
        public WikiScrollViewEnemyController()
        {

        }

        /// <summary>
        /// Caches the scroll component that OnEnable switches on or off.
        /// </summary>
        void Awake()
        {
            uIScrollView = GetComponent<UIScrollView>();
        }
        void OnEnable()
        {
            // Scrolling is on only with 9 or more seen enemies and stays off with 8 or fewer. The
            // count is recomputed on each enable, so newly seen enemies are included.
            if (GetItemsCount() >= 9)
            {
                uIScrollView.enabled = true;
            }
            else
            {
                uIScrollView.enabled = false;
            }
        }
        protected override int GetItemsCount()
        {
            List<int> listIds = Parameter.EnemyParameterManager.Instance.GetAllEnemyIds();

            // Walks from the end so that RemoveAt never shifts an entry that has not been checked
            // yet.
            for (int i = listIds.Count - 1; i >= 0; i--)
            {
                if (!Middle.UnlockedEnemies.EnemyAppeared(i))
                {
                    listIds.RemoveAt(i);
                }
            }
            return listIds.Count;
        }

        protected override List<int> GetListItemsIds()
        {
            // Same filter as GetItemsCount, but it returns the ids instead of the count. The two
            // must stay in step, because buttons are created by count and initialised from this
            // list.
            List<int> listIds = Parameter.EnemyParameterManager.Instance.GetAllEnemyIds();

            for (int i = listIds.Count - 1; i >= 0; i--)
            {
                if (!Middle.UnlockedEnemies.EnemyAppeared(i))
                {
                    listIds.RemoveAt(i);
                }
            }
            return listIds;
        }

    }
    public class WikiScrollViewTowerController : WikiScrollView
    {

        public WikiScrollViewTowerController()
        {

        }
        protected override int GetItemsCount()
        {
            return Parameter.TowerParameter.Instance.GetNumberOfTower();
        }
    }
    public class WikiScrollViewWeaponController : WikiScrollView
    {
        public WikiScrollViewWeaponController()
        {

        }

        protected override int GetItemsCount()
        {
            return Parameter.WeaponParameter.Instance.GetNumberOfWeapon();
        }
    }
    public class WikiScrollView : MonoBehaviour
    {
        /// <summary>
        /// Position in itemButtons of the button to select by default. Buttons write it when
        /// selected, and Init resets it to 0.
        /// </summary>
        public int itemSelectedId;
        [SerializeField] protected WikiItemButton item0;
        [SerializeField] protected GameObject contend;

        private int itemsCount;
        protected List<WikiItemButton> itemButtons = new List<WikiItemButton>();

        /// <summary>
        /// Set after the first generation, so buttons are never cloned twice.
        /// </summary>
        bool isGenerateItems;
        public bool forTower;
        public bool forEnemy;
        public bool forWeapon;

        public WikiScrollView()
        {

        }

        public virtual void Init()
        {
            itemSelectedId = 0;
            contend.transform.position = Vector3.zero;


        }

        [ContextMenu("GenerateItemsButton")]
        public void GenerateItemsButton()
        {
            
            // item0 is both the template and the first button, so it is initialised and added
            // before any cloning. With a count of 0 or 1, no clone is made.
            item0.Init(0);
            itemButtons.Add(item0);
            itemsCount = GetItemsCount();

            for (int i = 1; i < itemsCount; i++)
            {

                GameObject item = Instantiate(item0.gameObject);
                // Placing clones under the template's parent with its local scale lays them out
                // and sizes them like item0.
                item.transform.parent = item0.transform.parent;
                item.transform.localScale = item0.transform.localScale;
                WikiItemButton itemCtrl = item.GetComponent<WikiItemButton>();
                itemCtrl.Init(i);
                itemButtons.Add(itemCtrl);
                // Clones start dimmed; the default selection later highlights one button.
                itemCtrl.UnSelected();
            }

            // Called once, after all buttons exist, so the toggle group is registered with the
            // whole list.
            contend.GetComponent<ToggleGroupController>().AddMember();
            isGenerateItems = true;
        }
        public void GenerateItemsButtonFromIds()
        {
            List<int> listItemsIds = GetListItemsIds();
            item0.Init(listItemsIds.Count > 0 ? listItemsIds[0] : 0);
            itemButtons.Add(item0);
            itemsCount = GetItemsCount();
            for (int i = 1; i < itemsCount; i++)
            {
                GameObject item = Instantiate(item0.gameObject);
                item.transform.parent = item0.transform.parent;
                item.transform.localScale = item0.transform.localScale;
                WikiItemButton itemCtrl = item.GetComponent<WikiItemButton>();
                // Each clone is initialised with the id at its position in the filtered list, so
                // the enemy icons and details follow those ids.
                itemCtrl.Init(listItemsIds[i]);
                itemButtons.Add(itemCtrl);
                itemCtrl.UnSelected();
            }
            contend.GetComponent<ToggleGroupController>().AddMember();
            isGenerateItems = true;
        }

        public virtual void Enable()
        {

            if (!isGenerateItems)
            {
                // forTower or forWeapon selects plain numbering; any other setting uses the id
                // list from GetListItemsIds.
                if (forTower || forWeapon)
                {
                    GenerateItemsButton();
                }else
                {
                    GenerateItemsButtonFromIds();
                }
            }
            gameObject.SetActive(true);
            // Runs SelectedDefault once, Time.deltaTime seconds after this object has been
            // activated.
            Invoke("SelectedDefault", Time.deltaTime);
        }
        void SelectedDefault()
        {
            // itemSelectedId must be a valid position in itemButtons, or this call throws.
            itemButtons[itemSelectedId].DefaultSelected();
        }
        public virtual void Disable()
        {
            gameObject.SetActive(false);
        }
        /// <summary>
        /// The base list has no items; the subclasses supply the count.
        /// </summary>
        protected virtual int GetItemsCount()
        {
            return 0;
        }
        protected virtual List<int> GetListItemsIds()
        {
            return new List<int>();
        }
    }

}
