// Stand-in for EVP.VehicleStandardInput, the input component of a vehicle physics package: it holds the
// four inputs that the game's controls write. The physics that reads them is not rebuilt.
namespace EVP
{
    public class VehicleStandardInput : UnityEngine.MonoBehaviour
    {
        public float steerInput;
        public float forwardInput;
        public float reverseInput;
        public float handbrakeInput;
    }
}
