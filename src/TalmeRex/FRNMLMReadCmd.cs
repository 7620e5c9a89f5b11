/*
 * Lets the user pick an .mlm file, deserializes a model from it with a custom binder, reads the
 * rest of the model from the same stream, and records the file name on the model.
 */
using System;

namespace TalmeRex
{
    public class FRNMLMReadCmd : FRNMLMCommand
    {
        public FRNMLMReadCmd()
        {
        }

        public override void execute()
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "Commission Banker file(*.mlm)|*.mlm";

            if (System.Windows.Forms.DialogResult.OK != dlg.ShowDialog())
                return;

            System.IO.Stream s = System.IO.File.Open(dlg.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            AldeZo.TALLALORModel mlmModel = null;
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                f.Binder = new AldeZo.TALLALORModelBinder();
                mlmModel = (AldeZo.TALLALORModel)f.Deserialize(s);

                // Listeners get the model before read() consumes the remaining stream data, and
                // they receive null event arguments.
                if( null != modelReadCB)
                    modelReadCB(mlmModel, null);

                mlmModel.read(f, s);
            }
            finally
            {
                // Closes the file even when deserializing or reading throws.
                s.Close();
            }
            mlmModel.filename = dlg.FileName;
        }

        public delegate void modelReadHandler(object obj, EventArgs e);
        public event modelReadHandler modelReadCB = null;
    }
}
