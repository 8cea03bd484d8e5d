/*
 * Reuses scene objects by prefab name. Provide takes a free one or makes an injected copy, and
 * unloadObject deactivates one and stores it for reuse. Init must run first, since each name's
 * stack exists only after it; without it, the dictionary lookup throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Zaltanix.IdleMarket.Pool
{
    public class GameObjectPool : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] _prefabs;

        [Inject]
        private DiContainer _container;

        private readonly Dictionary<string, Stack<GameObject>> _free = new Dictionary<string, Stack<GameObject>>();

        public void Init()
        {
            foreach (var prefab in _prefabs)
            {
                if (!_free.ContainsKey(prefab.name))
                {
                    _free[prefab.name] = new Stack<GameObject>();
                }
            }
        }

        /// <summary>
        /// A free object of the prefab, else a new injected copy of it, made active.
        /// </summary>
        public T Provide<T>(string name)
        {
            // Stacks give back the most recently stored object first.
            if (!_free[name].TryPop(out GameObject go))
            {
                go = Instantiate(Array.Find(_prefabs, prefab => prefab.name == name), transform);
                // Copies are injected once, here, including inactive children; reused objects are
                // not injected again.
                foreach (var behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    _container.Inject(behaviour);
                }
            }
            go.SetActive(true);
            // Gives null when the object has no T component.
            return go.GetComponent<T>();
        }

        public void unloadObject(GameObject go)
        {
            go.SetActive(false);
            _free[go.name].Push(go);
        }
    }
}
