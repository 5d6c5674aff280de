/*
 * Singleton component that holds one DOTweenPath, assigned in the inspector, for other scripts to
 * read.
 */
using UnityEngine;
using DG.Tweening;
using Gameplay;

public class TestVariable : SingletonMonoBehaviour<TestVariable>
{
    public DOTweenPath savePath;
}
