/*
 * Loads detector type definitions from one of two XML resources embedded in this assembly, chosen
 * by revision. The chosen resource is deserialized as this collection type and its items are
 * copied into a new list. Each call rereads the resource and leaves the shared instance's own
 * items untouched.
 */
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct4.UI.Concentration.Model;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    public class Rcct4DetectorConfigModel : List<DetectorTypeModel>
    {
        private static readonly object locker = new object();
        private static Rcct4DetectorConfigModel instance = null;

        public static Rcct4DetectorConfigModel Instance
        {
            get
            {
                if (instance == null)
                {
                    // The second null test inside the lock stops two threads that both passed the
                    // first test from each creating an instance.
                    lock (locker)
                    {
                        if (instance == null)
                        {
                            instance = new Rcct4DetectorConfigModel();
                        }
                    }
                }

                return instance;
            }
        }

        private Rcct4DetectorConfigModel()
        {
           
        }

        public List<DetectorTypeModel> GetDetectors(string revision)
        {
            var detectorTypeModelList = new List<DetectorTypeModel>();
            var asm = Assembly.GetExecutingAssembly();
            Stream stream;
            // Only an exact ordinal match with the RCCT3 constant selects the Rcct3 file; any
            // other revision loads Rcct4.
            if (string.Compare(revision,Constants.RCCT3) == 0)
            {
                stream = asm.GetManifestResourceStream("Welbetor.IA.Rcct4.UI.Concentration.Rcct3Detectors.xml");
            }
            else
            {
                stream = asm.GetManifestResourceStream("Welbetor.IA.Rcct4.UI.Concentration.Rcct4Detectors.xml");
            }

            // A missing resource yields an empty list rather than an exception.
            if (stream != null)
                detectorTypeModelList.AddRange(SerializationHelper.DeserializeDataContract<Rcct4DetectorConfigModel>(stream));

            return detectorTypeModelList;
        }

    }
}
