/*
 * Supplies random positions. Flying points fall in a fixed box around FlyPointCenter. Spawn points
 * come from scene objects tagged "BornPoint": their transforms are cached until Init clears them,
 * and each call picks one box at random and a random spot inside it. It also stores the last set
 * player and sight positions for other code to read.
 */
using GameFramework;
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    public static class BornPointUtility
    {
        public static Vector3 PlayerPosition
        {
            get;
            private set;
        }
        public static Vector3 SightPosition
        {
            get;
            private set;
        }

        private static Transform[] bornPoinTransforms = new Transform[0];
        public static Vector3 FlyPointCenter = new Vector3(-43f, 60f, 55f);
        public static Vector3 GetRandomFlyPoint()
        {
            // The integer overloads of Random.Range exclude the maximum. X spans -273 to 186, Y
            // spans 46 to 60, and Z spans -209 to 318.
            return new Vector3(
                FlyPointCenter.x + Random.Range(-230, 230),
                FlyPointCenter.y - Random.Range(0, 15),
                FlyPointCenter.z + Random.Range(-264, 264));
        }

        //将怪物最后死亡的位置接收
        public static void SetSightPoint(Vector3 sightPosition)
        {
            SightPosition = sightPosition;
        }
        //设置自由人位置
        public static void SetPlayerPosition(Vector3 position)
        {
            PlayerPosition = position;
        }

        //从出生点海滩里获取出生点
        public static Vector3 GetPositionFromBornPoints()
        {
            return GetBornPoints();
        }

        public static void Init()
        {
            // Clearing the cache forces the next lookup to search the scene again; the point
            // produced here is discarded.
            bornPoinTransforms = new Transform[0];
            GetPositionFromBornPoints();
        }

        //获取出生点，根据tag
        private static Vector3 GetBornPoints()
        {
            Vector3 bornPoint = Vector3.zero;
            // The tag search runs only while the cache is empty, so tagged objects added later are
            // picked up only after Init.
            if (bornPoinTransforms.Length == 0)
            {
                GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("BornPoint");
                bornPoinTransforms = new Transform[gameObjects.Length];
                for (int i = 0; i < gameObjects.Length; ++i)
                {
                    bornPoinTransforms[i] = gameObjects[i].transform;
                }
            }
            if (bornPoinTransforms.Length != 0)
            {
                int index = Random.Range(0, bornPoinTransforms.Length);//计算出随机数
                Transform trans = bornPoinTransforms[index].transform;
                //出生点的随机x
                float x = Random.Range(trans.position.x - trans.localScale.x / 2, trans.position.x + trans.localScale.x / 2);
                float z = Random.Range(trans.position.z - trans.localScale.z / 2, trans.position.z + trans.localScale.z / 2);
                // 出生点
                bornPoint.x = x;
                // Height comes from the box's Y scale, not its position.
                bornPoint.y = trans.localScale.y;
                bornPoint.z = z;
            }
            else
            {
                // With no tagged objects, the returned point stays Vector3.zero.
                Log.Warning("使用默认的点为出生位置");
                //如果没有从海滩获取出生点使用默认的出生点
            }

            return bornPoint;
        }
    }
}
