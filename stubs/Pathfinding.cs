// Stand-in for the A* Pathfinding Project. There is no graph to search, so a path runs straight
// from start to end; the seeker hands it over on its next Update, as the real one does later.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        private readonly List<object> _claims = new List<object>();

        public bool error;
        public List<Vector3> vectorPath = new List<Vector3>();

        public void Claim(object o)
        {
            _claims.Add(o);
        }

        public void Release(object o)
        {
            if (!_claims.Remove(o))
            {
                Debug.LogError("Path released by an object that has not claimed it");
            }
        }
    }

    public class ABPath : Path
    {
    }

    public class Seeker : MonoBehaviour
    {
        private Path _pending;

        public OnPathDelegate pathCallback;

        public Path StartPath(Vector3 start, Vector3 end)
        {
            _pending = new ABPath { vectorPath = { start, end } };
            return _pending;
        }

        public void CancelCurrentPathRequest(bool pool = true)
        {
            _pending = null;
        }

        void Update()
        {
            Path path = _pending;
            _pending = null;
            if (path != null)
            {
                pathCallback?.Invoke(path);
            }
        }
    }
}
