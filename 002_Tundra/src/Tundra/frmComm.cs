/*
 * Uploads a handheld's stored building scans, pickup stops and delivery stops to a web service,
 * and can pull planned stops and a customer list back into the local database. Pressing Send first
 * checks that status codes and a contract id are present, then brings up a network connection and
 * syncs the device clock. Only if the clock sync succeeds are scans, pickups and deliveries sent,
 * in that order, and any stage that returns false stops the chain. Each request carries country,
 * language, device, version and key fields taken from settings and Global. Status codes read at
 * form load form two parallel lists that turn stored display text into the codes the service
 * receives. Each sent stop is flagged in the stop table with the id the service returns.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Text;
using NorleRio;
using OpenNETCF.Net;
using Tundra.WebReference;
using Symbol.Barcode;

namespace Tundra
{
	/// <summary>
	/// Summary description for frmComm.
	/// </summary>
	public class frmComm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.Label lblURL;
		private System.Windows.Forms.TextBox txtURL;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.CheckBox chkForCustomers;
		private System.Windows.Forms.Button btnDone;
		private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.CheckBox chkDialup;
		private System.Windows.Forms.CheckBox chkForStops;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label lblTitle;
        /// <summary>
        /// Display texts of the status codes, filled in frmComm_Load. Index k here pairs with index
        /// k in devList, and GetScanCode relies on that pairing.
        /// </summary>
        private ArrayList guiList = new ArrayList();
        /// <summary>
        /// Codes sent to the service. They are added in the same loop as guiList, so both lists
        /// keep the same length and order.
        /// </summary>
        private ArrayList devList = new ArrayList();
        private bool newExecutable = false;
        /// <summary>
        /// Created in frmComm_Load, so EstablishConnection and btnDone_Click need the form to have
        /// loaded first.
        /// </summary>
        private ConnectionManager connMgr;

		/// <summary>
		/// Number of scans packed into one BuildingScan request. SendScans also uses it to size the
		/// progress bar.
		/// </summary>
		private const int SCAN_BLOCK_SIZE	= 100;
		/// <summary>
		/// Flags passed to keybd_event by DisplayMsg to release (KEYUP) or press (KEYDOWN) a key.
		/// </summary>
		private const int KEYEVENTF_KEYUP = 0x2;
		private const int KEYEVENTF_KEYDOWN = 0x0;
		/// <summary>
		/// Key code that DisplayMsg presses and releases to move the status box's caret down.
		/// </summary>
		private const byte VK_Down = 0x28;
		private const int MAX_RBUF = 1456;
		private const int MAX_SBUF = 1456;
		private const int BUF_BLOCKS = 3;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds the controls, then passes the Send and Done buttons, each with a replacement
		/// caption, to Global.TransDialog.
		/// </summary>
		public frmComm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // language translation
            Global.LangTrans[] lt = {
                                        new Global.LangTrans(btnSend, "Transmit donnees"),
                                        new Global.LangTrans(btnDone, "COMP")
                                    };
            Global.TransDialog(lt);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose. The base form is
			// disposed in both cases.
			if( disposing )
			{
				if ( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Takes the first address Dns returns for the local host name, splits its text on dots and
		/// returns true only when the first part is exactly "169". For example, 169.x.y.z gives
		/// true and 10.x.y.z gives false. Lookup errors and an empty address list are swallowed and
		/// give false.
		/// </summary>
		private bool IsDeviceCradled()
		{
            bool b = false;

            try
            {
                string myHost = System.Net.Dns.GetHostName();
                System.Net.IPHostEntry myIPHE = System.Net.Dns.GetHostEntry(myHost);
                string myHostIP = myIPHE.AddressList[0].ToString();
                string[] p = myHostIP.Split('.');

                if (p[0] == "169")
                {
                    b = true;
                }
            }
            catch
            {
            }

            return b;
        }

        /// <summary>
        /// Returns false only when connecting to the configured destination throws. It returns true
        /// without calling Connect when the device counts as cradled, when the manager already
        /// reports Connected, or when no destination's description matches the Connection setting.
        /// </summary>
        private bool EstablishConnection()
        {
            bool b = false;
            bool keepGoing = true;

            if (!IsDeviceCradled())
            {
                if (connMgr.Status != ConnectionStatus.Connected)
                {
                    // Destinations are matched by description text against the Connection setting.
                    // The first match is tried, and the loop stops whether Connect succeeds or
                    // throws.
                    DestinationInfoCollection dic = connMgr.EnumDestinations();

                    foreach (DestinationInfo di in dic)
                    {
                        if (di.Description == MyAppSettings.Default.Connection)
                        {
                            try
                            {
                                // An exception from this call is the only path that makes the
                                // method return false.
                                connMgr.Connect(di.Guid, false, ConnectionMode.Synchronous);
                                break;
                            }
                            catch
                            {
                                keepGoing = false;

                                break;
                            }
                        }
                    }
                }
            }

            if (keepGoing)
            {
                b = true;
            }

            // Runs on every path, connected or not, so the form is in front before the caller
            // continues.
            Global.FormBringToFront(this);

            return b;
        }

        /// <summary>
        /// Stamps the request with country, language, version, device and key, then sends it. It
        /// returns false when the call throws or the service answers with success false, showing
        /// the exception or the service's message. A null response without an exception leaves the
        /// result true.
        /// </summary>
        private bool SendBuildingScan(BuildingScanRequest buildingScan)
        {
            bool b = true;
            buildingScan.country = MyAppSettings.Default.CountryCode;
            // The configured language code indexes Global.Languages to get the value sent to the
            // service.
            buildingScan.language = Global.Languages[MyAppSettings.Default.LanguageCode];
            buildingScan.version = Global.GetVersionInfo();
            buildingScan.deviceName = Global.GetRegDeviceID();
            buildingScan.key = MyAppSettings.Default.TODKey;


            BuildingScanResponse resp = null;
            try
            {
                // RaiseGPRSConnection is called right before each service request made by this
                // form.
                Global.webService.RaiseGPRSConnection();
                resp = Global.webService.BuildingScan(buildingScan);
            }
            catch (Exception e)
            {
                DisplayMsg(e.Message);
                b = false;
            }


            // Only a response that arrived is checked; a thrown call has already set the result to
            // false.
            if (resp != null)
            {
                if (!resp.success)
                {
                    DisplayMsg(resp.msgText);
                    b = false;
                }
            }

            return b;
        }

        /// <summary>
        /// Reads every row of the scan table, ordered by scan time, and sends them in blocks of
        /// SCAN_BLOCK_SIZE through SendBuildingScan, advancing the progress bar once per block. The
        /// scan table is emptied only when every block was sent. A failed block stops the loop and
        /// leaves all rows in place, including those already sent.
        /// </summary>
        private bool SendScans()
        {
            bool retVal = true;
            SqlStmt stmt = new SqlStmt();

            // get a count of the total # of scans
            int totalScans = stmt.ExecuteScalar("SELECT count(*) FROM scan");

            progressBar.Minimum = 0;
            // One step per full block plus one. For 250 scans the maximum is 250/100+1 = 3, and
            // the loop runs three times (100, 100, 50), ending at 3. For 200 scans the maximum is
            // still 3, but only two blocks run.
            progressBar.Maximum = (totalScans/SCAN_BLOCK_SIZE) + 1;
            progressBar.Value = 0;

            DisplayMsg("Sending Building Scans");

            // send data to Unified Tracking for processing
            stmt.Execute("SELECT * FROM scan ORDER BY scantime");

            bool abort = false;
            // One request object is reused for all blocks. Only its scans array is replaced each
            // pass, and loop, location and version are set again on the first row of each block.
            BuildingScanRequest buildingScan = new BuildingScanRequest();

            while (totalScans > 0)
            {
                int scanBlock = SCAN_BLOCK_SIZE;

                // The last block shrinks to the remainder, so with 250 scans the third array holds
                // 50 entries.
                if (totalScans < SCAN_BLOCK_SIZE)
                {
                    scanBlock = totalScans;
                }
                XmlBuildingScan[] s = new XmlBuildingScan[scanBlock];
                int i = 0;

                // Reads up to scanBlock rows from the single open reader, so each block continues
                // where the previous one stopped.
                while ((i < scanBlock) && (stmt.Read()))
                {
                    if (i == 0)
                    {
                        buildingScan.loop = MyAppSettings.Default.LoopId;
                        buildingScan.location = MyAppSettings.Default.Contract;
                        buildingScan.version = Global.GetVersionInfo();
                    }
                    XmlBuildingScan bScan = new XmlBuildingScan();
                    bScan.dlLoop = stmt.fetch("loopid");
                    bScan.trackingNumber = stmt.fetch("trackno");
                    // Tracking numbers beginning with 'U' are sent with trackNumType "ANY"; others
                    // leave the field unset.
                    if (bScan.trackingNumber[0] == 'U')
                    {
                        bScan.trackNumType = "ANY";
                    }
                    bScan.scanTime = stmt.fetchDateTime("scantime");

                    // The car detail is set only when the details column is neither null nor
                    // empty.
                    if (!stmt.IsDBNull("details"))
                    {
                        if (stmt.fetch("details") != "")
                        {
                            bScan.dlCar = stmt.fetch("details");
                        }
                    }
                    // The Specified flag tells the XML serializer whether to send futureDate at
                    // all, so a null column leaves the element out.
                    if (stmt.IsDBNull("futuredate"))
                    {
                        bScan.futureDateSpecified = false;
                    }
                    else
                    {
                        bScan.futureDateSpecified = true;
                        bScan.futureDate = stmt.fetchDateTime("futuredate");
                    }
                    // The stored status text is mapped to a service code through GetScanCode; text
                    // with no match becomes an empty string.
                    bScan.scanCode = GetScanCode(stmt.fetchFull("status"));

                    s[i++] = bScan;
                }

                buildingScan.scans = s;

                if (abort)
                {
                    retVal = false;

                    break;
                }
                else
                {
                    // A block that read no rows is not sent, but totalScans is still reduced by
                    // the block size.
                    if (i > 0)
                    {
                        if (!SendBuildingScan(buildingScan))
                        {
                            retVal = false;

                            break;
                        }
                    }
                }

                // decrement our scan counter
                totalScans -= scanBlock;

                progressBar.Value = progressBar.Value + 1;
            }
            stmt.Close();

            // Scans are deleted only after every block succeeded. Any failure returns false and
            // keeps the rows for the next attempt.
            if (retVal)
            {
                // remove scans data
                stmt.ExecuteNonQuery("DELETE FROM scan");
            }

            return retVal;
        }

        /// <summary>
        /// Builds a completed pickup from the current row of stmt plus the package rows whose
        /// stopkey equals sk, read through pstmt, and sends it. When any response arrives, the stop
        /// row is marked sent and given the service's stopId through wstmt, even if the response
        /// reports failure; in that case only its message is shown. The method returns false only
        /// when the call throws.
        /// </summary>
        private bool SendFinalPickup(int sk, SqlStmt stmt, SqlStmt pstmt, SqlStmt wstmt)
        {
            bool retVal = true;

            // build the request
            FinalPickupRequest final = new FinalPickupRequest();
            final.location = stmt.fetch("contractid");
            final.loop = stmt.fetch("loopid");
            final.version = Global.GetVersionInfo();
            final.country = MyAppSettings.Default.CountryCode;
            final.language = Global.Languages[MyAppSettings.Default.LanguageCode];
            final.deviceName = Global.GetRegDeviceID();
            final.key = MyAppSettings.Default.TODKey;

            XmlFinalPickupStop pickup = new XmlFinalPickupStop();
            // A null stopid leaves stopIdSpecified false, so no id is sent; otherwise the stored
            // id goes out.
            if (stmt.IsDBNull("stopid"))
            {
                pickup.stopIdSpecified = false;
            }
            else
            {
                pickup.stopId = stmt.fetchInt("stopid");
                pickup.stopIdSpecified = true;
            }
            pickup.planDate = stmt.fetchDateTime("schdate");
            pickup.stopTime = stmt.fetchDateTime("completed");


            pickup.planSequence = stmt.fetchInt("dailyseq");

            // Density has three outcomes: null residential gives UNKNOWN, true gives RESIDENTIAL
            // and false gives COMMERCIAL.
            if (stmt.IsDBNull("residential"))
            {
                pickup.density = XmlDensity.UNKNOWN;
            }
            else if (stmt.fetchBool("residential"))
            {
                pickup.density = XmlDensity.RESIDENTIAL;
            }
            else
            {
                pickup.density = XmlDensity.COMMERCIAL;
            }

            pickup.address = new XmlAddress();
            pickup.address.customerName = stmt.fetch("custname");
            pickup.address.streetName = stmt.fetch("address");
            pickup.address.municipality = stmt.fetch("city");
            // Empty postal and province values leave those address fields unset. Postal codes are
            // sent in upper case, so "k1a 0b1" goes out as "K1A 0B1".
            if (stmt.fetch("postal") != "")
            {
                pickup.address.postalCode = stmt.fetch("postal").ToUpper();
            }
            if (stmt.fetch("prov") != "")
            {
                pickup.address.state = stmt.fetch("prov");
            }
            pickup.address.country = MyAppSettings.Default.CountryCode;

            // The array is sized from Global.GetPackageCount before the package rows are read, so
            // that count and the rows read below must agree.
            int numRows = Global.GetPackageCount(stmt, sk, false);

            // A pickup with no packages carries a stop-level scan code, taken from puexcode when
            // that column is not null.
            if ((numRows == 0) && (!stmt.IsDBNull("puexcode")))
            {
                pickup.scanCode = GetScanCode(stmt.fetch("puexcode"));
            }
            XmlFinalPackage[] packs = new XmlFinalPackage[numRows];
            int cnt = 0;

            // Package rows are read through pstmt, so the caller's stmt reader stays on this
            // stop's row.
            pstmt.Execute("SELECT * FROM packages WHERE stopkey=" + sk);
            while (pstmt.Read())
            {
                XmlFinalPackage pack = new XmlFinalPackage();
                pack.scanCode = GetScanCode(pstmt.fetch("status"));
                pack.shipperAccount = pstmt.fetch("account");
                pack.trackingNumber = pstmt.fetch("trackno");
                if (pack.trackingNumber[0] == 'U')
                {
                    pack.trackNumType = "ANY";
                }
                pack.payment = new XmlPayment();
                // Pickup packages are always typed as cash. An amount is attached only when amtcol
                // is not null.
                pack.payment.type = XmlPaymentType.CASH;
                if (!pstmt.IsDBNull("amtcol"))
                {
                    pack.payment.value = new XmlMonetaryValue();
                    pack.payment.value.currency = MyAppSettings.Default.Currency;
                    pack.payment.value.amount = (decimal)pstmt.fetchDouble("amtcol");
                }

                if (!pstmt.IsDBNull("declaredval"))
                {
                    pack.declaredValue = new XmlMonetaryValue();
                    pack.declaredValue.currency = MyAppSettings.Default.Currency;
                    pack.declaredValue.amount = (decimal)pstmt.fetchDouble("declaredval");
                }

                packs[cnt++] = pack;
            }

            pickup.packages = packs;

            FinalPickupResponse resp = null;
            try
            {
                final.stop = pickup;
                Global.webService.RaiseGPRSConnection();
                resp = Global.webService.FinalPickup(final);
            }
            catch (Exception e)
            {
                DisplayMsg(e.Message);
                retVal = false;
            }


            // Any non-null response marks the stop sent, so SendPickups' query for sent = 0 will
            // not return it again.
            if (resp != null)
            {
                SqlHelper shelp = new SqlHelper();
                shelp.Add("sent", true);
                shelp.Add("stopid", resp.stopId);
                // The update goes through wstmt, separate from the stop reader the caller is still
                // iterating.
                wstmt.ExecuteNonQuery(shelp.BuildUpdate("UPDATE stop", "WHERE stopkey = " + sk.ToString()));

                if (!resp.success)
                {
                    DisplayMsg(resp.msgText);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sends a pickup that is not completed. It carries the same stop id, date, sequence,
        /// density and address fields as a final pickup, but no stop time or packages. The stop is
        /// marked sent with the returned stopId whenever a response arrives, and false is returned
        /// only on an exception.
        /// </summary>
        private bool SendPlannedPickup(int sk, SqlStmt stmt, SqlStmt wstmt)
        {
            bool retVal = true;

            // build the request
            PlannedPickupRequest planned = new PlannedPickupRequest();
            planned.location = stmt.fetch("contractid");
            planned.loop = stmt.fetch("loopid");
            planned.version = Global.GetVersionInfo();
            planned.country = MyAppSettings.Default.CountryCode;
            planned.language = Global.Languages[MyAppSettings.Default.LanguageCode];
            planned.deviceName = Global.GetRegDeviceID();
            planned.key = MyAppSettings.Default.TODKey;

            XmlPlannedPickupStop pickup = new XmlPlannedPickupStop();
            if (stmt.IsDBNull("stopid"))
            {
                pickup.stopIdSpecified = false;
            }
            else
            {   
                pickup.stopId = stmt.fetchInt("stopid");
                pickup.stopIdSpecified = true;
            }
            pickup.planDate = stmt.fetchDateTime("schdate");

            if (stmt.IsDBNull("residential"))
            {
                pickup.density = XmlDensity.UNKNOWN;
            }
            else if (stmt.fetchBool("residential"))
            {
                pickup.density = XmlDensity.RESIDENTIAL;
            }
            else
            {
                pickup.density = XmlDensity.COMMERCIAL;
            }

            pickup.planSequence = stmt.fetchInt("dailyseq");

            pickup.address = new XmlAddress();
            pickup.address.customerName = stmt.fetch("custname");
            pickup.address.streetName = stmt.fetch("address");
            pickup.address.municipality = stmt.fetch("city");
            if (stmt.fetch("postal") != "")
            {
                pickup.address.postalCode = stmt.fetch("postal").ToUpper();
            }
            if (stmt.fetch("prov") != "")
            {
                pickup.address.state = stmt.fetch("prov");
            }

            pickup.address.country = MyAppSettings.Default.CountryCode;

            PlannedPickupResponse resp = null;
            try
            {
                planned.stop = pickup;
                Global.webService.RaiseGPRSConnection();
                resp = Global.webService.PlannedPickup(planned);
            }
            catch (Exception e)
            {
                DisplayMsg(e.Message);
                retVal = false;
            }


            if (resp != null)
            {
                SqlHelper shelp = new SqlHelper();
                shelp.Add("sent", true);
                shelp.Add("stopid", resp.stopId);
                wstmt.ExecuteNonQuery(shelp.BuildUpdate("UPDATE stop", "WHERE stopkey = " + sk.ToString()));

                if (!resp.success)
                {
                    DisplayMsg(resp.msgText);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Walks unsent stops of type 'P' in stopkey order. Each is sent as a final pickup when
        /// status is "C" and as a planned pickup otherwise. The loop stops at the first send that
        /// returns false, and earlier stops stay marked sent. Three statements keep the stop reader
        /// open while packages are read and the stop row is updated.
        /// </summary>
        private bool SendPickups()
        {
            bool retVal = true;
            SqlStmt stmt = new SqlStmt();
            SqlStmt pstmt = new SqlStmt();
            SqlStmt wstmt = new SqlStmt();

            DisplayMsg("Sending Pickups");

            // get a count of the total # of pickups
            int p = stmt.ExecuteScalar("SELECT count(*) FROM stop WHERE sent = 0 and stoptype = 'P'");

            progressBar.Minimum = 0;
            // One progress step per unsent pickup stop; the bar ends short of its maximum when the
            // loop breaks early.
            progressBar.Maximum = p;
            progressBar.Value = 0;

            stmt.Execute("SELECT * FROM stop WHERE sent = 0 and stoptype = 'P' ORDER BY stopkey");

            while (stmt.Read())
            {
                int i = stmt.fetchInt("stopkey");

                if (stmt.fetch("status") == "C")
                {
                    retVal = SendFinalPickup(i, stmt, pstmt, wstmt);
                }
                else
                {
                    retVal = SendPlannedPickup(i, stmt, wstmt);
                }

                progressBar.Value = progressBar.Value + 1;

                if (!retVal)
                {
                    break;
                }
            }
            stmt.Close();
            pstmt.Close();
            wstmt.Close();

            return retVal;
        }
	
        /// <summary>
        /// Builds a completed delivery from the stop row, its signature blob and its package rows,
        /// then sends it. On any response the stop is marked sent with the returned stopId. False
        /// is returned only when the call throws.
        /// </summary>
        private bool SendFinalDelivery(int sk, SqlStmt stmt, SqlStmt pstmt, SqlStmt wstmt)
        {
            bool retVal = true;

            // build the request
            FinalDeliveryRequest final = new FinalDeliveryRequest();
            final.location = stmt.fetch("contractid");
            final.loop = stmt.fetch("loopid");
            final.version = Global.GetVersionInfo();
            final.country = MyAppSettings.Default.CountryCode;
            final.language = Global.Languages[MyAppSettings.Default.LanguageCode];
            final.deviceName = Global.GetRegDeviceID();
            final.key = MyAppSettings.Default.TODKey;

            // The signature points are read into a fixed 1024-byte buffer, and only a read that
            // returned bytes is parsed.
            byte[] inBuf = new byte[1024];
            long bytesRead = stmt.fetchBinary("points", inBuf, 0, inBuf.Length);

            XmlFinalDeliveryStop delivery = new XmlFinalDeliveryStop();
            if (bytesRead > 0)
            {
                // A signature that fails to parse is dropped silently, so the delivery is still
                // sent without one.
                try
                {
                    SignatureData sigData = new SignatureData(inBuf);
                    delivery.signature = SignatureData.GetUPSFormat(sigData.Lines);
                }
                catch
                {

                }
            }
            if (stmt.IsDBNull("stopid"))
            {
                delivery.stopIdSpecified = false;
            }
            else
            {
                delivery.stopId = stmt.fetchInt("stopid");
                delivery.stopIdSpecified = true;
            }
            delivery.planDate = stmt.fetchDateTime("schdate");
            delivery.stopTime = stmt.fetchDateTime("completed");
            delivery.planSequence = stmt.fetchInt("dailyseq");

            if (stmt.IsDBNull("residential"))
            {
                delivery.density = XmlDensity.UNKNOWN;
            }
            else if (stmt.fetchBool("residential"))
            {
                delivery.density = XmlDensity.RESIDENTIAL;
            }
            else
            {
                delivery.density = XmlDensity.COMMERCIAL;
            }

            delivery.address = new XmlAddress();
            delivery.address.customerName = stmt.fetch("custname");
            delivery.address.streetName = stmt.fetch("address");
            delivery.address.municipality = stmt.fetch("city");
            if (stmt.fetch("postal") != "")
            {
                delivery.address.postalCode = stmt.fetch("postal").ToUpper();
            }
            if (stmt.fetch("prov") != "")
            {
                delivery.address.state = stmt.fetch("prov");
            }
            delivery.address.country = MyAppSettings.Default.CountryCode;
            if (stmt.fetch("sigconfirm") != "")
            {
                delivery.sigConfirm = stmt.fetch("sigconfirm");
            }
            if (stmt.fetch("infonotice") != "")
            {
                delivery.infoNotice = stmt.fetch("infonotice");
            }

            int numRows = Global.GetPackageCount(stmt, sk, false);
            XmlFinalPackage[] packs = new XmlFinalPackage[numRows];
            int cnt = 0;

            pstmt.Execute("SELECT * FROM packages WHERE stopkey=" + sk);
            while (pstmt.Read())
            {
                XmlFinalPackage pack = new XmlFinalPackage();
                // Delivery packages always carry declared value, payment and payment due objects.
                // Payment type is CHEQUE when the cheque column is true and CASH otherwise.
                pack.declaredValue = new XmlMonetaryValue();
                pack.declaredValue.amount = (decimal)pstmt.fetchDouble("declaredval");
                pack.declaredValue.currency = MyAppSettings.Default.Currency;
                pack.payment = new XmlPayment();
                if (pstmt.fetchBool("cheque"))
                {
                    pack.payment.type = XmlPaymentType.CHEQUE;
                }
                else
                {
                    pack.payment.type = XmlPaymentType.CASH;
                }
                pack.payment.value = new XmlMonetaryValue();
                pack.payment.value.amount = (decimal)pstmt.fetchDouble("amtcol");
                pack.payment.value.currency = MyAppSettings.Default.Currency;
                if (pstmt.fetch("remarks") != "")
                {
                    pack.delRemark = pstmt.fetch("remarks");
                }
                pack.paymentDue = new XmlMonetaryValue();
                pack.paymentDue.amount = (decimal)pstmt.fetchDouble("amtdue");
                pack.paymentDue.currency = MyAppSettings.Default.Currency;
                pack.scanCode = GetScanCode(pstmt.fetch("status"));
                pack.shipperAccount = pstmt.fetch("account");
                pack.trackingNumber = pstmt.fetch("trackno");
                if (pack.trackingNumber[0] == 'U')
                {
                    pack.trackNumType = "ANY";
                }

                string trackNumber = pstmt.fetch("trackno");
                // Only 18-character tracking numbers are checked for swaps, using the two
                // characters at positions 8 and 9. Global.IsExCode sets the swap flag and also
                // attaches the return label number; Global.IsPacCode only sets the swap flag.
                if (trackNumber.Length == 18)
                {
                    if (Global.IsExCode(trackNumber.Substring(8, 2)))
                    {
                        pack.swapIndicator = true;
                        pack.swapIndicatorSpecified = true;
                        pack.swapTrackNum = pstmt.fetch("returnlbl");
                    }
                    if (Global.IsPacCode(trackNumber.Substring(8, 2)))
                    {
                        pack.swapIndicator = true;
                        pack.swapIndicatorSpecified = true;
                    }
                }

                packs[cnt++] = pack;
            }

            delivery.packages = packs;
            FinalDeliveryResponse resp = null;
            try
            {
                final.stop = delivery;
                Global.webService.RaiseGPRSConnection();
                resp = Global.webService.FinalDelivery(final);
            }
            catch (Exception e)
            {
                DisplayMsg(e.Message);
                retVal = false;
            }

            if (resp != null)
            {
                SqlHelper shelp = new SqlHelper();
                shelp.Add("sent", true);
                shelp.Add("stopid", resp.stopId);
                wstmt.ExecuteNonQuery(shelp.BuildUpdate("UPDATE stop", "WHERE stopkey = " + sk.ToString()));

                if (!resp.success)
                {
                    DisplayMsg(resp.msgText);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Sends an uncompleted delivery. Its plain XmlPackage entries hold declared value, payment
        /// due, account and tracking number, with no scan code, payment or signature. Stop marking
        /// and the return value follow the same rules as SendFinalDelivery.
        /// </summary>
        private bool SendPlannedDelivery(int sk, SqlStmt stmt, SqlStmt pstmt, SqlStmt wstmt)
        {
            bool retVal = true;

            // build the request
            PlannedDeliveryRequest planned = new PlannedDeliveryRequest();
            planned.location = stmt.fetch("contractid");
            planned.loop = stmt.fetch("loopid");
            planned.version = Global.GetVersionInfo();
            planned.country = MyAppSettings.Default.CountryCode;
            planned.language = Global.Languages[MyAppSettings.Default.LanguageCode];
            planned.deviceName = Global.GetRegDeviceID();
            planned.key = MyAppSettings.Default.TODKey;

            XmlPlannedDeliveryStop delivery = new XmlPlannedDeliveryStop();
            if (stmt.IsDBNull("stopid"))
            {
                delivery.stopIdSpecified = false;
            }
            else
            {
                delivery.stopId = stmt.fetchInt("stopid");
                delivery.stopIdSpecified = true;
            }
            delivery.planDate = stmt.fetchDateTime("schdate");
            delivery.planSequence = stmt.fetchInt("dailyseq");

            if (stmt.IsDBNull("residential"))
            {
                delivery.density = XmlDensity.UNKNOWN;
            }
            else if (stmt.fetchBool("residential"))
            {
                delivery.density = XmlDensity.RESIDENTIAL;
            }
            else
            {
                delivery.density = XmlDensity.COMMERCIAL;
            }

            delivery.address = new XmlAddress();
            delivery.address.customerName = stmt.fetch("custname");
            delivery.address.streetName = stmt.fetch("address");
            delivery.address.municipality = stmt.fetch("city");
            if (stmt.fetch("postal") != "")
            {
                delivery.address.postalCode = stmt.fetch("postal").ToUpper();
            }
            if (stmt.fetch("prov") != "")
            {
                delivery.address.state = stmt.fetch("prov");
            }
            delivery.address.country = MyAppSettings.Default.CountryCode;

            int numRows = Global.GetPackageCount(stmt, sk, false);
            XmlPackage[] packs = new XmlPackage[numRows];
            int cnt = 0;

            pstmt.Execute("SELECT * FROM packages WHERE stopkey=" + sk.ToString());
            while (pstmt.Read())
            {
                XmlPackage pack = new XmlPackage();
                pack.declaredValue = new XmlMonetaryValue();
                pack.declaredValue.amount = (decimal)pstmt.fetchDouble("declaredval");
                pack.declaredValue.currency = MyAppSettings.Default.Currency;
                pack.paymentDue = new XmlMonetaryValue();
                pack.paymentDue.amount = (decimal)pstmt.fetchDouble("amtdue");
                pack.paymentDue.currency = MyAppSettings.Default.Currency;
                pack.shipperAccount = pstmt.fetch("account");
                pack.trackingNumber = pstmt.fetch("trackno");
                if (pack.trackingNumber[0] == 'U')
                {
                    pack.trackNumType = "ANY";
                }

                packs[cnt++] = pack;
            }

            delivery.packages = packs;
            PlannedDeliveryResponse resp = null;
            try
            {
                planned.stop = delivery;
                Global.webService.RaiseGPRSConnection();
                resp = Global.webService.PlannedDelivery(planned);
            }
            catch (Exception e)
            {
                DisplayMsg(e.Message);
                retVal = false;
            }

            if (resp != null)
            {
                SqlHelper shelp = new SqlHelper();
                shelp.Add("sent", true);
                shelp.Add("stopid", resp.stopId);
                wstmt.ExecuteNonQuery(shelp.BuildUpdate("UPDATE stop", "WHERE stopkey = " + sk.ToString()));

                if (!resp.success)
                {
                    DisplayMsg(resp.msgText);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Every unsent stop whose type is not 'P' counts as a delivery, so all other stop types
        /// are sent here. Status "C" picks SendFinalDelivery and anything else SendPlannedDelivery.
        /// The first false result stops the loop, leaving later stops unsent for the next run.
        /// </summary>
        private bool SendDeliveries()
        {
            bool retVal = true;
            SqlStmt stmt = new SqlStmt();
            SqlStmt pstmt = new SqlStmt();
            SqlStmt wstmt = new SqlStmt();

            DisplayMsg("Sending Deliveries");

            // get a count of the total # of deliveries
            int p = stmt.ExecuteScalar("SELECT count(*) FROM stop WHERE sent = 0 and stoptype <> 'P'");

            progressBar.Minimum = 0;
            progressBar.Maximum = p;
            progressBar.Value = 0;

            stmt.Execute("SELECT * FROM stop WHERE sent = 0 and stoptype <> 'P' ORDER BY stopkey");

            while (stmt.Read())
            {
                int i = stmt.fetchInt("stopkey");

                if (stmt.fetch("status") == "C")
                {
                    retVal = SendFinalDelivery(i, stmt, pstmt, wstmt);
                }
                else
                {
                    retVal = SendPlannedDelivery(i, stmt, pstmt, wstmt);
                }

                progressBar.Value = progressBar.Value + 1;

                if (!retVal)
                {
                    break;
                }
            }
            wstmt.Close();
            pstmt.Close();
            stmt.Close();
            
            return retVal;
        }

        /// <summary>
        /// Sets the device's local clock to td by formatting it as yyyyMMddHHmmss text and handing
        /// that to SysDate. Any error is swallowed, so the caller cannot tell whether the clock
        /// changed.
        /// </summary>
        private void TimeDateSync(DateTime td)
        {
            try
            {
                SysDate.SYSTEMTIME st;

                st = new SysDate.SYSTEMTIME();
                st.FromDateTime(td.ToString("yyyyMMddHHmmss"), "yyyyMMddHHmmss");
                SysDate.SetLocalTime(ref st);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks the service for its local time and applies it, returning true only for a response
        /// with success true. This result gates all uploads in btnSend_Click, so any failure here
        /// sends nothing.
        /// </summary>
        private bool SyncTime()
        {
            bool retVal = false;

            TimeSyncRequest sync = new TimeSyncRequest();
            sync.country = MyAppSettings.Default.CountryCode;
            sync.language = Global.Languages[MyAppSettings.Default.LanguageCode];
            sync.deviceName = Global.GetRegDeviceID();
            sync.location = MyAppSettings.Default.Contract;
            sync.loop = MyAppSettings.Default.LoopId;
            sync.version = Global.GetVersionInfo();
            sync.key = MyAppSettings.Default.TODKey;


            TimeSyncResponse resp = null;
            try
            {
                Global.webService.RaiseGPRSConnection();
                resp = Global.webService.TimeSync(sync);
            }
            catch (System.Net.WebException we)
            {
                DisplayMsg(we.Message);
                // An HTTP protocol error is also reported to the user as a credentials problem, in
                // addition to the raw message in the status box.
                if (we.Status == System.Net.WebExceptionStatus.ProtocolError)
                {
                    MessageBox.Show("Invalid username/password. Please re-enter and try again.", "Invalid Settings", MessageBoxButtons.OK, 
                                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception se)
            {
                DisplayMsg(se.Message);
            }
            if (resp != null)
            {
                if (resp.success)
                {
                    TimeDateSync(resp.localTime);
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Turns null into an empty string, so customer rows get "" rather than null and ToUpper
        /// can be called on the postal code.
        /// </summary>
        private string CheckIfNull(string s)
        {
            if (s == null) 
            {
                return "";
            }
            return (s);
       }

        /// <summary>
        /// Joins the address parts into one line of at most 35 characters. For example, street
        /// number "12", suite "3", name "Main" and type "St", with no prefix, suffix or floor, give
        /// "12-3 Main St " with a trailing space. A floor "2" would add " Flr2" at the end.
        /// </summary>
        private string BuildAddress(XmlAddress addr)
        {
            // attempt to reconstruct the sub's raw address
            StringBuilder sb = new StringBuilder();

            if (addr.streetNumber != null)
            {
                sb.Append(addr.streetNumber);
            }
            if (addr.suiteNumber != null)
            {
                sb.Append("-");
                sb.Append(addr.suiteNumber);
            }
            // The space after the number or suite is added only if one of them was written, so an
            // address without either starts with the prefix or street name.
            if (sb.Length > 0)
            {
                sb.Append(" ");
            }
            if (addr.streetNamePrefix != null)
            {
                sb.Append(addr.streetNamePrefix);
                sb.Append(" ");
            }
            sb.Append(addr.streetName);
            sb.Append(" ");
            if (addr.streetType != null)
            {
                sb.Append(addr.streetType);
                sb.Append(" ");
            }
            if (addr.streetNameSuffix != null)
            {
                sb.Append(addr.streetNameSuffix);
            }
            if (addr.floorNumber != null)
            {
                sb.Append(" Flr");
                sb.Append(addr.floorNumber);
            }
            string res = sb.ToString();
            // Longer results are cut to their first 35 characters, not at a word boundary.
            if (res.Length > 35)
            {
                res = res.Substring(0, 35);
            }

            return res;
        }

        /// <summary>
        /// Downloads the customer list for the configured loop. When the call succeeds with a list,
        /// it deletes the whole customer table and inserts one row per address, each stamped with
        /// the current time. An empty list still clears the table. A failed response, or one with
        /// no list, leaves the table alone and shows the service message.
        /// </summary>
        private void CheckForCustomers()
        {
            CustomersByLoopRequest cRequest = new CustomersByLoopRequest();
            cRequest.country = MyAppSettings.Default.CountryCode;
            cRequest.language = Global.Languages[MyAppSettings.Default.LanguageCode];
            cRequest.deviceName = Global.GetRegDeviceID();
            cRequest.location = MyAppSettings.Default.Contract;
            cRequest.loop = MyAppSettings.Default.LoopId;
            cRequest.version = Global.GetVersionInfo();
            cRequest.key = MyAppSettings.Default.TODKey;

            CustomersByLoopResponse resp = null;
            try
            {
                Global.webService.RaiseGPRSConnection();
                resp = Global.webService.CustomersByLoop(cRequest);
            }
            catch (Exception e)
            {
                DisplayMsg(e.Message);
            }
            if (resp != null)
            {
                if (resp.success && (resp.customers != null))
                {
                    SqlStmt stmt = new SqlStmt();

                    stmt.ExecuteNonQuery("DELETE FROM customer");

                    SqlHelper sh = new SqlHelper();
                    foreach (XmlAddress addr in resp.customers)
                    {
                        // The helper is reused, so it is cleared before each customer's columns
                        // are added.
                        sh.Clear();
                        sh.Add("name", CheckIfNull(addr.customerName));
                        sh.Add("address", BuildAddress(addr));
                        sh.Add("city", CheckIfNull(addr.municipality));
                        sh.Add("postal", CheckIfNull(addr.postalCode).ToUpper());
                        sh.Add("prov", CheckIfNull(addr.state));
                        sh.Add("createdate", DateTime.Now);
                        stmt.ExecuteNonQuery(sh.BuildInsert("INSERT INTO customer"));
                    }

                    stmt.Close();
                }
                else
                {
                    DisplayMsg(resp.msgText);
                }
            }
        }

        /// <summary>
        /// Downloads planned deliveries and pickups for the loop. Each stop whose stopId is not
        /// already in the stop table is added with today's date and type "D" or "P", and its
        /// packages are added under the new stop key. Stops whose ids already exist are skipped,
        /// packages included, so repeating the download does not duplicate them.
        /// </summary>
        private void CheckForStops()
        {
            PlannedStopsByLoopRequest pRequest = new PlannedStopsByLoopRequest();
            pRequest.country = MyAppSettings.Default.CountryCode;
            pRequest.language = Global.Languages[MyAppSettings.Default.LanguageCode];
            pRequest.deviceName = Global.GetRegDeviceID();
            pRequest.location = MyAppSettings.Default.Contract;
            pRequest.loop = MyAppSettings.Default.LoopId;
            pRequest.version = Global.GetVersionInfo();
            pRequest.key = MyAppSettings.Default.TODKey;


            PlannedStopsByLoopResponse resp = null;
            try
            {
                Global.webService.RaiseGPRSConnection();
                resp = Global.webService.PlannedStopsByLoop(pRequest);
            }
            catch (Exception e)
            {
                DisplayMsg(e.Message);
            }
            if (resp != null)
            {
                if (resp.success && (resp.deliveries != null))
                {
                    SqlStmt stmt = new SqlStmt();
                    SqlHelper pHelper = new SqlHelper();
                    foreach (XmlPlannedDeliveryStop del in resp.deliveries)
                    {
                        // check for duplicate stops
                        stmt.Execute("SELECT stopid FROM stop WHERE stopid = " + del.stopId);
                        // No row means this service stop id is new on the device.
                        if (!stmt.Read())
                        {
                            int stopKey = -1;
                            bool stopNew = true;
                            // stopKey starts at -1 and stopNew at true, both passed by reference;
                            // the key returned by Global.UpdateStopRecord is used for the
                            // packages.
                            int newStopKey = Global.UpdateStopRecord(DateTime.Today, ref stopNew, ref stopKey, del.address.customerName,
                                BuildAddress(del.address), del.address.municipality, del.address.state, del.address.postalCode,
                                "D", del.stopId);

                            if (del.packages != null)
                            {
                                foreach (XmlPackage package in del.packages)
                                {
                                    // Delivery packages pass false as the second argument, payment
                                    // due and declared value as the amounts, and zero as the last
                                    // amount.
                                    Global.AddNewPackage(newStopKey, false, package.trackingNumber, package.shipperAccount, (double)package.paymentDue.amount, (double)package.declaredValue.amount, 0);
                                }
                            }
                        }
                    }

                    stmt.Close();
                }

                if (resp.success && (resp.pickups != null))
                {
                    SqlStmt stmt = new SqlStmt();
                    SqlHelper pHelper = new SqlHelper();
                    foreach (XmlPlannedPickupStop pickup in resp.pickups)
                    {
                        // check for duplicate stops
                        stmt.Execute("SELECT stopid FROM stop WHERE stopid = " + pickup.stopId);
                        if (!stmt.Read())
                        {
                            int stopKey = -1;
                            bool stopNew = true;
                            int newStopKey = Global.UpdateStopRecord(DateTime.Today, ref stopNew, ref stopKey, pickup.address.customerName, 
                                BuildAddress(pickup.address), pickup.address.municipality, pickup.address.state, pickup.address.postalCode, 
                                "P", pickup.stopId);

                            if (pickup.packages != null)
                            {
                                foreach (XmlPackage package in pickup.packages)
                                {
                                    // Pickup packages pass true as the second argument, zeros for
                                    // the first two amounts and the payment due as the last
                                    // amount.
                                    Global.AddNewPackage(newStopKey, true, package.trackingNumber, package.shipperAccount, 0, 0, (double)package.paymentDue.amount);
                                }
                            }
                        }
                    }

                    stmt.Close();
                }
                // The failure message is shown once, after both lists are checked; when success is
                // false, neither list is stored.
                if (!resp.success)
                {
                    DisplayMsg(resp.msgText);
                }
            }
        }

        /// <summary>
        /// Runs the whole exchange on the UI thread with both buttons disabled, and re-enables them
        /// at the end on every path.
        /// </summary>
        private void btnSend_Click(object sender, System.EventArgs e)
		{
			btnSend.Enabled = false;
			btnDone.Enabled = false;

            // Nothing is sent unless status codes were loaded at form load and the contract id has
            // at least two characters. Each missing item gets its own alarm and message.
            if ((guiList.Count == 0) || (MyAppSettings.Default.Contract.Length < 2))
            {
                if (guiList.Count == 0)
                {
                    Global.PlayAlarm(Global.SoundTypes.ERROR);
                    MessageBox.Show(Global.GetLang("Warning! Status codes missing.\nFile will NOT be uploaded.",
                        "Warning! Status codes missing.\nFile will NOT be uploaded."));
                }

                if (MyAppSettings.Default.Contract.Length < 2)
                {
                    Global.PlayAlarm(Global.SoundTypes.ERROR);
                    MessageBox.Show(Global.GetLang("Warning! Contract Id has not been properly setup.\nFile will NOT be uploaded.",
                        "Warning! Contract Id has not been properly setup.\nFile will NOT be uploaded."));
                }
            }
            else
            {
                txtStatus.Text = "";
                DisplayMsg("Connecting");

                try
                {
                    // A failed connection re-enables the Send button, and the check on
                    // btnSend.Enabled below uses that as the signal to skip all service calls.
                    if (!(EstablishConnection()))
                    {
                        btnSend.Enabled = true;
                        btnDone.Enabled = true;

                        DisplayMsg("Failed connection");
                    }
                }
                catch
                {
                }

                if (btnSend.Enabled == false)
                {
                    // first sync our time
                    bool retVal = false;

                    if (SyncTime())
                    {
                        // The && operator short-circuits, so pickups are sent only after all scans
                        // succeed, and deliveries only after all pickups succeed.
                        if (SendScans() && SendPickups() && SendDeliveries())
                        {
                            retVal = true;
                        }
                    }

                    // go get any extra information from host
                    if (chkForStops.Checked)
                    {
                        // Downloads run whenever the connection succeeded, even when the clock
                        // sync or an upload failed.
                        CheckForStops();
                    }

                    if (chkForCustomers.Checked)
                    {
                        CheckForCustomers();
                    }

                    DisplayMsg("Checking for updates");
                    // The update check runs after every connected attempt, before the final result
                    // message.
                    Global.CheckForUpdate(false);

                    if (retVal)
                    {
                        DisplayMsg("Success!");
                    }
                    else
                    {
                        DisplayMsg("Send Failed!");
                    }
                }
            }

			btnSend.Enabled = true;
			btnDone.Enabled = true;
            Global.FormBringToFront(this);
        }

        /// <summary>
        /// Certificate policy installed in frmComm_Load for web requests. CheckValidationResult
        /// returns true only when problem is zero, so any certificate with a reported problem is
        /// refused.
        /// </summary>
        public class TrustAllCertificatePolicy
            : System.Net.ICertificatePolicy
        {
            public TrustAllCertificatePolicy()
            {
            }

            public bool CheckValidationResult(System.Net.ServicePoint sp,
               System.Security.Cryptography.X509Certificates.X509Certificate cert,
               System.Net.WebRequest req, int problem)
            {
                return problem == 0;
            }
        }

		/// <summary>
		/// Creates the connection manager, points the web service at the configured URL, installs
		/// the certificate policy and loads the status code lists. An invalid URL only raises an
		/// alarm and a message, and loading continues.
		/// </summary>
		private void frmComm_Load(object sender, System.EventArgs e)
		{
            connMgr = new ConnectionManager();
            SqlStmt stmt = new SqlStmt();

            try
            {
                // get and set the URL web reference
                Global.webService.Url = MyAppSettings.Default.URL;
            }
            catch
            {
                Global.PlayAlarm(Global.SoundTypes.ERROR);
                MessageBox.Show("Invalid URL");
            }

            // ServicePointManager.CertificatePolicy is process-wide, so this policy also covers
            // requests made outside this form.
            System.Net.ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            stmt.Execute("SELECT * FROM statuscodes");

            while (stmt.Read())
            {
                // Both columns are added in the same step, keeping the lists in matching order. An
                // empty statuscodes table leaves guiList empty, which blocks sending in
                // btnSend_Click.
                guiList.Add(stmt.fetchFull("guidisplay"));
                devList.Add(stmt.fetchFull("developcode"));
            }

            stmt.Close();
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSend = new System.Windows.Forms.Button();
            this.lblURL = new System.Windows.Forms.Label();
            this.txtURL = new System.Windows.Forms.TextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.chkForCustomers = new System.Windows.Forms.CheckBox();
            this.btnDone = new System.Windows.Forms.Button();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.timer = new System.Windows.Forms.Timer();
            this.chkDialup = new System.Windows.Forms.CheckBox();
            this.chkForStops = new System.Windows.Forms.CheckBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(10, 37);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(90, 20);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "Connect";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lblURL
            // 
            this.lblURL.Location = new System.Drawing.Point(165, 44);
            this.lblURL.Name = "lblURL";
            this.lblURL.Size = new System.Drawing.Size(34, 16);
            this.lblURL.Text = "URL";
            this.lblURL.Visible = false;
            // 
            // txtURL
            // 
            this.txtURL.Location = new System.Drawing.Point(205, 40);
            this.txtURL.Name = "txtURL";
            this.txtURL.Size = new System.Drawing.Size(25, 21);
            this.txtURL.TabIndex = 1;
            this.txtURL.Visible = false;
            this.txtURL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtURL_KeyPress);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(8, 99);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(224, 24);
            // 
            // chkForCustomers
            // 
            this.chkForCustomers.Location = new System.Drawing.Point(8, 70);
            this.chkForCustomers.Name = "chkForCustomers";
            this.chkForCustomers.Size = new System.Drawing.Size(224, 20);
            this.chkForCustomers.TabIndex = 3;
            this.chkForCustomers.Text = "Load Customer Table";
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(176, 265);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(56, 20);
            this.btnDone.TabIndex = 12;
            this.btnDone.Text = "Done";
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // timer
            // 
            this.timer.Interval = 15000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // chkDialup
            // 
            this.chkDialup.Location = new System.Drawing.Point(113, 30);
            this.chkDialup.Name = "chkDialup";
            this.chkDialup.Size = new System.Drawing.Size(100, 20);
            this.chkDialup.TabIndex = 16;
            this.chkDialup.Text = "Dial Up?";
            this.chkDialup.Visible = false;
            // 
            // chkForStops
            // 
            this.chkForStops.Location = new System.Drawing.Point(98, 57);
            this.chkForStops.Name = "chkForStops";
            this.chkForStops.Size = new System.Drawing.Size(134, 20);
            this.chkForStops.TabIndex = 4;
            this.chkForStops.Text = "Get Pending Stops";
            this.chkForStops.Visible = false;
            // 
            // txtStatus
            // 
            this.txtStatus.Location = new System.Drawing.Point(8, 129);
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtStatus.Size = new System.Drawing.Size(224, 127);
            this.txtStatus.TabIndex = 23;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(8, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(140, 20);
            this.lblTitle.Text = "COMMUNICATIONS";
            // 
            // frmComm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.chkForStops);
            this.Controls.Add(this.chkDialup);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.chkForCustomers);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.txtURL);
            this.Controls.Add(this.lblURL);
            this.Controls.Add(this.btnSend);
            this.MinimizeBox = false;
            this.Name = "frmComm";
            this.Text = "Parcelway TPD";
            this.Load += new System.EventHandler(this.frmComm_Load);
            this.ResumeLayout(false);
        }

        private void ShutDown(string reason)
        {
            timer.Enabled = false;
            DisplayMsg(reason);

            progressBar.Value = 0;

            connMgr.RequestDisconnect();

            btnSend.Enabled = true;
            btnDone.Enabled = true;
        }

        /// <summary>
        /// Appends msg to the status box, adding a CR LF separator only when the box already holds
        /// text. It then focuses the box and sends two down-arrow press and release pairs, so the
        /// caret moves toward the last line.
        /// </summary>
        private void DisplayMsg(string msg)
        {
            if (txtStatus.Text.Length > 0)
            {
                txtStatus.Text = txtStatus.Text + "\r\n";
            }
            txtStatus.Text = txtStatus.Text + msg;
            txtStatus.Focus();

            // toggle the scroll down to display our last line
            Global.keybd_event(VK_Down, 0, KEYEVENTF_KEYDOWN, 0);
            Global.keybd_event(VK_Down, 0, KEYEVENTF_KEYUP, 0);
            Global.keybd_event(VK_Down, 0, KEYEVENTF_KEYDOWN, 0);
            Global.keybd_event(VK_Down, 0, KEYEVENTF_KEYUP, 0);
        }

		/// <summary>
		/// Asks the connection manager to disconnect before closing the form.
		/// </summary>
		private void btnDone_Click(object sender, System.EventArgs e)
		{
            if (newExecutable)
            {
                MessageBox.Show("A new executable has been installed.  Please exit and restart the Tundra application.");
            }
            connMgr.RequestDisconnect();
			this.Close();
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Finds the first position of value in guiList and returns the devList entry at that
        /// position. Text that is not a loaded display value gives "", and duplicate display texts
        /// resolve to their first occurrence.
        /// </summary>
        private string GetScanCode(string value)
        {
            string retVal = "";

            int k = guiList.IndexOf(value);

            if (k >= 0)
            {
                retVal = (string)devList[k];
            }

            return retVal;
        }

        /// <summary>
        /// Marks every key press as handled, so the text box ignores typed characters.
        /// </summary>
        private void txtURL_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
    }
}
