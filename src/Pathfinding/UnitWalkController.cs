/*
 * Asks an A* Seeker for a path, turns its waypoints into timed straight segments in a ring buffer
 * held by UnitWalkModel, and on each Tick moves a given transform along them by an advancing
 * clock. Reset must run first: it allocates the segment objects and hooks the path callback.
 * Segments are written at a writer index and consumed at a reader index, both wrapping at
 * MAX_SEGMENTS, and a StartTime of -1 marks an empty slot.
 */
using System;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

namespace Zaltanix.Pathfinding
{

    public class UnitWalkController : MonoBehaviour
    {

        private UnitWalkModel _model = new();

        /// <summary>
        /// Set when GetPositionAt finds no usable segment; cleared only by ForceStopWalk.
        /// </summary>
        public bool TargetReached { get; private set; }

        [SerializeField]
        private Seeker _seeker;

        [HideInInspector]
        public float speedForPath;
        private bool _segmentsCreated = false;
        private ABPath _calculatedPath;
        /// <summary>
        /// Walk clock seeded from Time.time; zero means stopped, and Tick then does nothing.
        /// </summary>
        private float _currentTime;

        private Vector3 _lastDirectionUsed;

        public void Reset()
        {
            ResetSegments();

            // Unsubscribing first keeps repeated Reset calls from stacking duplicate handlers.
            _seeker.pathCallback -= OnPathComplete;
            _seeker.pathCallback += OnPathComplete;
        }

        public void StartPathCalculation(Vector3 from, Vector3 target)
        {
            // Cancels any pending request and freezes movement until the new path arrives.
            ForceStopWalk();
            _seeker.StartPath(from, target);
        }

        public void Tick(float deltaTime, Transform targetPos)
        {
            if (_currentTime > 0)
            {
                _currentTime += deltaTime;
                targetPos.position = GetPositionAt(_currentTime, targetPos.position);
                
                targetPos.LookAt(targetPos.position + _lastDirectionUsed);
            }
        }

        private void OnPathComplete(Path path)
        {
            if (path is not ABPath p)
            {
                throw new Exception("This function only handles ABPaths, do not use special path types");
            }

            // Claiming keeps the pooled path alive while held; it is released on error or when
            // replaced.
            p.Claim(this);

            if (p.error)
            {
                p.Release(this);
                return;
            }

            if (_calculatedPath != null)
            {
                _calculatedPath.Release(this);
            }

            _calculatedPath = p;
            ResolvePath(p.vectorPath);
        }

        public void ResolvePath(List<Vector3> pathPoints)
        {
            double elapsedDuration = 0;
            _currentTime = Time.time;
            // Clears the buffer so a new path replaces the old one instead of appending.
            ResetSegments();

            // With under two points no segment exists, so the next Tick marks the target reached.
            if (pathPoints.Count < 2)
            {
                return;
            }

            transform.position = pathPoints[0];
            var currentPos = transform.position;

            for (int i = 1; i < pathPoints.Count; i++)
            {
                Vector3 nextPos = pathPoints[i];
                // E.g. points (0,0,0), (3,0,4), (3,0,10) at speed 5: the first segment starts at
                // the clock with a 1 s duration, the second starts 1 s later and lasts 1.2 s.
                double nextDuration = elapsedDuration + ((nextPos - currentPos).magnitude / speedForPath);
                Vector3 normalized = (nextPos - currentPos).normalized;
                AddNewSegment(_currentTime + elapsedDuration, currentPos, normalized, nextPos);
                currentPos = nextPos;
                elapsedDuration = nextDuration;
            }
        }

        private int CurrentReadSegment { get; set; }

        private int CurrentWriterSegment { get; set; }

        private void ResetSegments()
        {
            for (int i = 0; i < UnitWalkModel.MAX_SEGMENTS; i++)
            {
                if (!_segmentsCreated)
                {
                    // Segment objects are allocated once; later resets only mark slots empty.
                    _model.Segments[i] = new UnitWalkSegment();
                }

                _model.Segments[i].StartTime = -1;
            }

            _segmentsCreated = true;
            CurrentReadSegment = 0;
            CurrentWriterSegment = 0;
        }

        public Vector3 GetPosition(double currentTime, Vector3 actualPosition)
        {

            // Eases toward the path position; at 60 fps each call covers about 6.7% of the gap.
            return Vector3.Lerp(actualPosition, GetPositionAt(currentTime, actualPosition), Time.deltaTime * 4);
        }

        public void AddNewSegment(double startTime, Vector3 from, Vector3 direction, Vector3 to)
        {
            _model.Segments[CurrentWriterSegment].StartTime = startTime;
            _model.Segments[CurrentWriterSegment].Start = from;
            _model.Segments[CurrentWriterSegment].Direction = direction;
            _model.Segments[CurrentWriterSegment].End = to;
            var distanceToReachEnd = (to - from).magnitude;
            _model.Segments[CurrentWriterSegment].MaxTimeToReachEnd = distanceToReachEnd / speedForPath;

            _model.Segments[CurrentWriterSegment].Displacement = to - from;

            CurrentWriterSegment = (CurrentWriterSegment + 1) % UnitWalkModel.MAX_SEGMENTS;

            // The writer has caught up with the reader, so the next write overwrites an unread
            // segment.
            if (CurrentWriterSegment == CurrentReadSegment)
            {
                Debug.LogError("#Character# CharacterGameplayModel: Overwriting segments");
            }
        }

        public Vector3 GetPositionAt(double time, Vector3 defaultPosition)
        {
            var nextSegment = GetNextSegment();
            // Once the following segment has begun, the current one is dropped; this advances at
            // most one slot per call.
            if (nextSegment != null && nextSegment.StartTime < time)
            {
                InvalidateCurrentSegment();
            }

            var currentSegment = GetCurrentSegment();
            // Time must be strictly after the start, and the segment stays usable for twice its
            // duration, holding End for the second half. E.g. start 10, duration 1: at 10.5 it
            // returns the midpoint, at 11.5 End, and at 12.1 the target is reached.
            if (currentSegment != null && time > currentSegment.StartTime && time - currentSegment.StartTime < currentSegment.MaxTimeToReachEnd * 2)
            {
                _lastDirectionUsed = currentSegment.Direction;
                return currentSegment.GetPositionAt(time);
            }

            TargetReached = true;
            return defaultPosition;
        }



        private UnitWalkSegment GetCurrentSegment()
        {
            if (_model.Segments[CurrentReadSegment].StartTime == -1)
            {
                return null;
            }

            return _model.Segments[CurrentReadSegment];
        }

        private UnitWalkSegment GetNextSegment()
        {
            if (_model.Segments[(CurrentReadSegment + 1) % UnitWalkModel.MAX_SEGMENTS].StartTime == -1)
            {
                return null;
            }

            return _model.Segments[(CurrentReadSegment + 1) % UnitWalkModel.MAX_SEGMENTS];
        }

        private void InvalidateCurrentSegment()
        {
            // Marking the slot empty lets the writer reuse it.
            _model.Segments[CurrentReadSegment].StartTime = -1;
            CurrentReadSegment = (CurrentReadSegment + 1) % UnitWalkModel.MAX_SEGMENTS;
        }

        public void ForceStopWalk()
        {
            _currentTime = 0;
            _seeker.CancelCurrentPathRequest(true);
            TargetReached = false;
        }

        public void ForceTargetReached()
        {
            TargetReached = true;
        }
    }
}
