// A host program: connects to the equipment named in the model, asks S1F1 and prints the reply.
using System;
using System.Threading;
using Talratix.SecsToTool.Application;

class Example
{
    static void Main(string[] args)
    {
        // Main waits on these two gates for events that come in on other threads: one for the
        // connection, one for the Are You There reply.
        ManualResetEvent connected = new ManualResetEvent(false);
        ManualResetEvent replied = new ManualResetEvent(false);
        SECsFactory host = SECsFactory.CreateInstance();
        host.SECsPrimaryIn += delegate(object sender, SECsPrimaryInEventArgs e)
        {
            Console.WriteLine("Primary in: " + e.EventId);
            if (e.EventId == PrimaryEventType.Connected)
                connected.Set();
        };
        host.SECsSecondaryIn += delegate(object sender, SECsSecondaryInEventArgs e)
        {
            Console.WriteLine("Secondary in: " + e.EventId);
            if (e.EventId == SecondaryEventType.AreYouThereReply)
            {
                // The reply body is read by item name: the item Ln and its children MDLN and
                // SOFTREV.
                Console.WriteLine("MDLN: " + e.Outputs.DataItem["Ln"]["MDLN"].Value);
                Console.WriteLine("SOFTREV: " + e.Outputs.DataItem["Ln"]["SOFTREV"].Value);
                replied.Set();
            }
        };
        host.SECsHostError += delegate(object sender, SECsHostErrorEventArgs e)
        {
            Console.WriteLine("Host error: " + e.Message);
        };

        // With no argument, model.xml in the working directory is used.
        host.Initialize(args.Length > 0 ? args[0] : "model.xml");
        host.Connect();
        if (!connected.WaitOne(10000))
        {
            Console.WriteLine("No connection to the equipment");
            return;
        }
        host.AreYouThere();
        // The result of this wait is not checked, so after ten seconds without a reply the program
        // disconnects anyway.
        replied.WaitOne(10000);
        host.Disconnect();
    }
}
