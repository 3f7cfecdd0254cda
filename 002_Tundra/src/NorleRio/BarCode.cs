using System;
using System.Windows.Forms;

namespace NorleRio
{
    class BarCode
    {
        // Loads the Barcode module
        public Symbol.Barcode.Reader MyReader;

        // Stores the data returned by a read
        private Symbol.Barcode.ReaderData MyReaderData;

        // The event attached to data accusition
        private EventHandler MyEventHandler;


        public void InitReader(EventHandler evh)
        {
            // Create new reader class that specifieds index 0
            // Reader 0 represents the actual scan engine
            MyReader = new Symbol.Barcode.Reader();

            // Create new data class that uses the decode reader and
            // Enables all posible bar code types
            MyReaderData = new Symbol.Barcode.ReaderData(Symbol.Barcode.ReaderDataTypes.Text,
                Symbol.Barcode.ReaderDataLengths.MaximumLabel);

            // Create new event handler that calls out void function when fired
            MyEventHandler = new EventHandler(evh);

            // Enable the reader
            MyReader.Actions.Enable();

            // Disable the beeper
            MyReader.Parameters.Feedback.Success.BeepTime = 0;
            MyReader.Parameters.Feedback.Fail.BeepTime = 0;

            // Initiate reading
            StartRead(evh);
        }

        public void StopRead() 
        {
            if (MyReader != null)
            {
                // Deatach our event handler from the reader.
                MyReader.ReadNotify -= MyEventHandler;

                // Cancel any pending reads
                MyReader.Actions.Flush();
            }
        }

        public void StartRead(EventHandler evh)
        {
            // Check to see if we have an event handler and
            // a valid data received from a read and the
            // current data is not still being to expended
            if (MyReader != null && MyReaderData != null &&
                MyReaderData.IsPending == false)
            {

                MyReader.ReadNotify += MyEventHandler;

                // Issue a new read for our reader with given data
                MyReader.Actions.Read(MyReaderData);
            }
        }

        public void ShutDown()
        {
            if (MyReader != null)
            {
                // Disable the reader
                MyReader.Actions.Disable();
                MyReader.Dispose();
                MyReader = null;
            }
            if (MyReaderData != null)
            {
                MyReaderData.Dispose();
                MyReaderData = null;
            }

        }
    }
}
