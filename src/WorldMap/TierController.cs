/*
 * Shows a "spent/max" label for one tier of two upgrade options. The spent figure is the stars
 * that the current levels of both options add up to.
 */
using UnityEngine;

namespace WorldMap
{
	public class TierController : MonoBehaviour {
	    [SerializeField] private TierOptionController option1;
	    [SerializeField] private TierOptionController option2;
	    private int tofenleFen = 0;
        [SerializeField] private UILabel tofenleFenLabel;
        [SerializeField] private int maxLevel;


	    public TierOptionController Option1 {
	        get { return option1; }
	        private set { option1 = value; }
	    }
	    public TierOptionController Option2 {
	        get { return option2; }
	        private set { option2 = value; }
	    }

	     /// <summary>
	     /// Each option adds the triangular number of its level, 1+2+...+level. For example, levels
	     /// 2 and 3 give 3 + 6 = 9, which matches the level+1 cost per step charged by the upgrade
	     /// popup.
	     /// </summary>
	     public int TofenleFen
	     {
	         get
	         {
	             int tofenleFenOp1 = 0;
	             int tofenleFenOp2 = 0;
	             for (int i = 1; i <= Option1.level; i++)
	             {
	                 tofenleFenOp1 += i;
	             }

	             for (int i = 1; i <= Option2.level; i++)
	             {
	                 tofenleFenOp2 += i;
	             }

	             return tofenleFenOp1 + tofenleFenOp2;
	         }

	     }

	    public void SetLabelTofenleFen()
	    {
	        tofenleFenLabel.text = string.Format("{0}/{1}",TofenleFen,maxLevel.ToString());
	    }
	}
}
