/*
 * Patrol routes as point lists with a user count each; the selector picks randomly among the
 * least-used routes, so units spread over them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    // патрульный путь для миньонов и базы и с иммитацией выбора  пути
    [Serializable]
    public class PatrolPathData
    {
        private int _userCount;

        public List<Transform> PatrolPoints;
        public int UserCount => _userCount;

        public void AddUserCount() { _userCount++; }

        public void RemoveUserCount() { _userCount--; }
    }

    public class PatrolPathDataSelector
    {
        private List<PatrolPathData> _datas;

        public PatrolPathDataSelector(List<PatrolPathData> datas)
        {
            _datas = datas;
        }

        public PatrolPathData GetNextPathAndUpdate()
        {
            // Indexing the first entry here and in GetDatasWithMinUserCount needs a non-empty
            // list; an empty one throws.
            var result = _datas[0];
            // One of the paths the fewest units use, so units spread over the routes.
            var leastUsed = GetDatasWithMinUserCount();
            // Unity's integer Random.Range excludes its maximum, so every least-used path can be
            // picked. For counts 2, 1, 1 the list holds the last two paths, and the index is 0 or
            // 1.
            result = leastUsed[UnityEngine.Random.Range(0, leastUsed.Count)];

            return result;
        }

        private List<PatrolPathData> GetDatasWithMinUserCount()
        {
            var min = _datas[0].UserCount;
            var pathDatas = new List<PatrolPathData>();
            foreach (var data in _datas)
            {
                if (data.UserCount < min)
                {
                    min = data.UserCount;
                    pathDatas.Clear();
                    pathDatas.Add(data);
                }
                else if (data.UserCount == min)
                {
                    pathDatas.Add(data);
                }
            }

            return pathDatas;
        }
    }
}
