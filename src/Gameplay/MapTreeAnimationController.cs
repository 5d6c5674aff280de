/*
 * Plays the Spine animation on every child tree in bursts: each tree loops the animation for 5
 * seconds and is then switched to a single non-looping play. The first burst comes after a random
 * delay of up to delayFirstTime, and later bursts repeat every minNextTime to maxNextTime. Each
 * burst picks at random between running all trees at once and running them in a wave with 0.5
 * seconds between trees.
 */
using MyCustom;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Spine.Unity;

namespace Gameplay
{
    public class MapTreeAnimationController : CustomMonoBehaviour
    {
        [SerializeField] private float delayFirstTime = 10f;
        [SerializeField] private float minNextTime = 10f;
        [SerializeField] private float maxNextTime = 15f;

        private static string animationName = "animation";
        [System.NonSerialized] private List<GameObject> trees;

        public void Awake()
        {
            GetTrees();
        }

        void Start()
        {
            // The float Random.Range includes both ends, so the first burst can start at once.
            CustomInvoke(RandomAnimation, Random.Range(0, delayFirstTime));
        }
        void GetTrees()
        {
            trees = new List<GameObject>();
            foreach (Transform child in transform)
            {
                trees.Add(child.gameObject);
            }
        }

        void RandomAnimation()
        {
            // The integer Random.Range excludes its max, so rand is 0 or 1 with even odds.
            int rand = Random.Range(0, 2);
            if (rand == 0)
            {
                RunAllOneTime();
            }
            else
            {
                RunAllInOrder(0.5f);
            }
            CustomInvoke(RandomAnimation, Random.Range(minNextTime, maxNextTime));
        }

        [ContextMenu("1_RunAllOneTime")]
        public void RunAllOneTime()
        {
            foreach (var tree in trees)
            {
                RunOneTree(tree);
            }
        }

        [ContextMenu("2_RunAllInOrder")]
        public void RunAllInOrder(float deltaTime)
        {
            for (var i = 0; i < trees.Count; i++)
            {
                var tree = trees[i];
                // With a deltaTime of 0.5 and four trees, the waits are 0, 0.5, 1.0 and 1.5
                // seconds.
                StartCoroutine(IeRunOneTree(tree, i * deltaTime));
            }
        }

        [ContextMenu("3_RunRandom")]
        public void RunRandomTrees()
        {
            for (var i = 0; i < trees.Count; i++)
            {
                var tree = trees[i];
                StartCoroutine(IeRunOneTree(tree, Random.Range(0f, 3f)));
            }
        }


        void RunOneTree(GameObject tree)
        {
            tree.GetComponent<SkeletonAnimation>().state.SetAnimation(0, animationName, true);
            StartCoroutine(IEStopRun(tree));
        }

        IEnumerator IEStopRun(GameObject tree)
        {
            // WaitForSeconds uses scaled time, so the 5-second loop stretches when the game is
            // slowed, and it does not end while the game is paused.
            yield return new WaitForSeconds(5f);
            tree.GetComponent<SkeletonAnimation>().state.SetAnimation(0, animationName, false);
        }

        IEnumerator IeRunOneTree(GameObject tree, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            RunOneTree(tree);
        }
    }
}
