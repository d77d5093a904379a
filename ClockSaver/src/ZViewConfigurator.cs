/*
 * Holds view rotation, position and scale settings in static fields, so every instance and the
 * static helpers share one set of values. Init must run first: it allocates the lookup tables that
 * pRecalcScale fills and that SXZ and SY read, and setting ScaleXZ or ScaleY before that would
 * fail on null arrays.
 */
namespace ClockSaver
{
	public class ZViewConfigurator
	{
		public static float pRotateOnX,pRotateOnY,pRotateOnZ;
        public static float pMoveOnX,pMoveOnY,pMoveOnZ;
        public static float pScaleXZ,pScaleY;

        public static float[] pmScaleXZ;
        public static float[] pmScaleY;

        public static void Init()
        {
            pRotateOnX = pRotateOnY = pRotateOnZ = 0;
            pmScaleXZ = new float[32];
            pmScaleY = new float[256];
            pScaleXZ = 4f;
            pScaleY = 0.2f;
            pRecalcScale();
        }

        #region getter/setter
        public float TargetX { get { return pRotateOnX; } set { pRotateOnX = value; } }
        public float TargetY { get { return pRotateOnY; } set { pRotateOnY = value; } }
        public float TargetZ { get { return pRotateOnZ; } set { pRotateOnZ = value; } }

        public float CameraX { get { return pMoveOnX; } set { pMoveOnX = value; } }
        public float CameraY { get { return pMoveOnY; } set { pMoveOnY = value; } }
        public float CameraZ { get { return pMoveOnZ; } set { pMoveOnZ = value; } }

        /// <summary>
        /// Computes the same offsets as the tables but for any int, e.g. parX 20 with ScaleXZ 4
        /// gives 16.
        /// </summary>
        public float _ScaleXZ(int parX) { return (parX - 16) * pScaleXZ; }
        public float _ScaleY(int parX) { return (parX - 128) * pScaleY; }


        public float ScaleXZ { get { return pScaleXZ; } set { pScaleXZ = value; pRecalcScale(); } }
        public float ScaleY { get { return pScaleY; } set { pScaleY = value; pRecalcScale(); } }

        protected static void pRecalcScale()
        {
            // One pass fills both tables. XZ index i maps to (i-16)*ScaleXZ for i below 32 and Y
            // index i to (i-128)*ScaleY, e.g. Y index 138 with ScaleY 0.2 gives 2.
            for(int i=0;i<256;i++)
            {
                if (i < 32) pmScaleXZ[i] = (i - 16) * pScaleXZ;
                pmScaleY[i] = (i - 128) * pScaleY;
            }
        }
        
        public static float SXZ(int parIndex)
        {
            // An index outside the table gives 0 instead of throwing.
            if (parIndex >=0 && parIndex<32) return pmScaleXZ[parIndex];
            else return 0f;
        }
        public static float SY(int parIndex)
        {
            if (parIndex >= 0 && parIndex < 256) return pmScaleY[parIndex];
            else return 0f;
        }
        #endregion getter/setter
    }
}
