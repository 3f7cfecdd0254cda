/*
 * Builds the local database and imports data files while this form shows progress. A one-shot
 * timer started on load runs the whole job: it creates the folders and database, runs and deletes
 * any .sql scripts in the inbox, creates the tables and removes customers older than 180 days. It
 * then imports each inbox .txt file through ProcessTXT, which passes every comma-split row to
 * HandleTextInput and on to SaveStringList. The shared recs, dups and DidCust fields carry state
 * between these steps, and the Ok button is enabled only once every step has finished.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using Symbol.Barcode;
using NorleRio;

namespace Tundra
{
	public class frmSplash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.ProgressBar barProgress;
		private System.Windows.Forms.Label lblList;
		private System.Windows.Forms.ListBox lstStatus;
		private System.Windows.Forms.Label lblMethod;
		private System.Windows.Forms.Button btnOk;

		/// <summary>
		/// Each table below is described by three parallel arrays indexed the same way: column
		/// names in the order their values appear in an import row, a type code ("S" text, "B"
		/// converted to Int32, "D" parsed as a date), and a length that goes to Global.MaxLength
		/// for "S" columns and is -1 for the rest. The count constant must equal the array lengths.
		/// </summary>
		const int		CUSTFIELD_CNT	= 6;
		string[]		custFields	= {	"name"			, "address"				, "city"	, "prov"	, "postal"		, "createdate"	};
		string[]		custTypes	=	{	"S"				, "S"					, "S"		, "S"		, "S"			, "D"			};
		int[]			custLengths	=	{	25				, 30					, 30		, 2			, 6			, -1		};


		const int		SRVFIELD_CNT	=	8;
		string[]		srvFields	= {	"code"			, "sigreq"					, "asigreq"	, 	"cod"		, "wcod"		, "rs"		, "pac"		, "ex"		};
		string[]		srvTypes	=	{	"S"				, "B"					, "B"		, 	"B"			, "B"			, "B"		, "B"		, "B"		};
		int[]			srvLengths	=	{	2				, -1					, -1		,	-1			, -1				, -1			, -1			, -1				};

		const int		STATUSFIELD_CNT	=	6;
		string[]		statusFields	= {	"disporder"			, "dropdown"			, "guidisplay"	, "developcode"	, "description"		, "createdate"		};
		string[]		statusTypes		=	{	"B"					, "B"					, "S"			, "S"			, "S"				, "D"				};
		int[]			statusLengths	=	{	-1					, -1						, 6				, 6				, 25				, -1					};

		const int		BOXFIELD_CNT	=	2;
		string[]		boxFields		= {	"boxcode"	, "description"				};
		string[]		boxTypes		=	{	"S"		, "S"						};
		int[]			boxLengths		=	{	9		, 25						};


		/// <summary>
		/// Row counters and a customer flag shared by SaveStringList and ProcessTXT; DidCust tells
		/// ProcessTXT to remove duplicate customer names after a file is read.
		/// </summary>
		int recs = 0, dups = 0;
		bool		DidCust;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmSplash()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}



		/// <summary>
		/// All work runs on the UI thread inside the timer tick, so each label is repainted with
		/// Update() straight away; otherwise nothing would be redrawn until the whole job ended.
		/// </summary>
		private void UpdateLabels(string method, string typ, string filename)
		{
			lblMethod.Text = method;
			lblMethod.Update();
			lblFile.Text = typ;
			lblFile.Update();
			lblFileName.Text = filename;
			lblFileName.Update();
		}

		private void ItemUpdate(string item)
		{
			lstStatus.Items.Add(item);
			lstStatus.Update();
		}

		/// <summary>
		/// Starting the timer here, not running the job directly, lets the form appear before the
		/// long setup work begins.
		/// </summary>
		private void frmSplash_Load(object sender, System.EventArgs e)
		{
			timer.Enabled = true;
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			// Turned off first so the setup below runs only once.
			timer.Enabled = false;


			// Create directories
			Directory.CreateDirectory("\\application\\tpd\\inbox\\");
			Directory.CreateDirectory("\\application\\tpd\\rcv\\");
			Directory.CreateDirectory("\\program files\\tundra\\");

			// Create DB
			UpdateLabels("Creating", "Database:", "tundra.sdf");
			DbFunc.CreateDatabase("\\program files\\tundra\\tpd.sdf", "secret");
			ItemUpdate("Done Tundra.sdf");

			// Execute all SQL scripts
			DirectoryInfo diSql = new DirectoryInfo("\\application\\tpd\\inbox\\");
			FileInfo[] filesSql = diSql.GetFiles("*.sql");

			string fileName;
			foreach (FileInfo fi in filesSql) 
			{
				fileName = "\\application\\tpd\\inbox\\" + fi.Name;
				// A failed script is reported but still deleted on the next line, so it is not run
				// again on the next start.
				if (!DbFunc.ProcessSQL(fileName))
				{
					MessageBox.Show(Global.GetLang("Failed SQL Processing!", "Failed SQL Processing!"));
				}
				File.Delete(fileName);
			}

			// Create table(s)
			UpdateLabels("Creating", "Table:", "scan");
			DbFunc.CreateTable("scan", "CREATE TABLE scan (sent BIT, contractid nchar(7), loopid nchar(3), status nvarchar(6), scantime Datetime, details nchar(30), futuredate Datetime, trackno nchar(18))");
			ItemUpdate("Done scan");

			UpdateLabels("Creating", "Table:", "srvcodes");
			DbFunc.CreateTable("srvcodes", "CREATE TABLE srvcodes (code nchar(2), sigreq BIT, asigreq BIT, cod BIT, wcod BIT, rs BIT, pac BIT, ex BIT)");
			ItemUpdate("Done srvcodes");

			UpdateLabels("Creating", "Table:", "customer");
			DbFunc.CreateTable("customer", "CREATE TABLE customer(ndx int identity(1, 1) PRIMARY KEY, name nchar(25), address nchar(30), city nchar(30), prov nchar(2), postal nchar(6), createdate Datetime, status nchar(1))");
			ItemUpdate("Done customer");

			UpdateLabels("Creating", "Table:", "manifests");
			DbFunc.CreateTable("manifests", "CREATE TABLE manifests (void BIT, complete BIT, manidate DateTime, pickups int, delivery int)");

			UpdateLabels("Creating", "Table:", "stop");
			StringBuilder query = new StringBuilder();
			query.Append("CREATE TABLE stop (ndx int identity(1, 1) PRIMARY KEY, stopcreated DateTime, keyseqno int, stopid int, stopupdated DateTime, contractid nchar(7),");
			query.Append(" loopid nchar(3), status nchar(1), stoptype nchar(1), schdate DateTime, dailyseq int,");
			query.Append(" completed DateTime, custname nchar(25), address nchar(30), city nchar(30), prov nchar(2),");
			query.Append(" postal nchar(6), sigconfirm nchar(15), pkgs int, stopkey int, points image, ");
			query.Append(" puexcode nchar(6), sent BIT, residential BIT, infonotice nchar(12) )");
			DbFunc.CreateTable("stop", query.ToString());
			ItemUpdate("Done stop");

			query.Remove(0, query.Length);


			

			UpdateLabels("Creating", "Table:", "packages");
			query.Append("CREATE TABLE packages (stopkey int, status nchar(3), trackno nchar(18), account nchar(6), amtdue Float,");
			query.Append(" pkgcreatetime DateTime, pkgupdatetime DateTime, cheque Bit, declaredval Float,");
			query.Append(" remarks nchar(15), amtcol Float, sent Bit, expac Bit, returnlbl nchar(18))");
			DbFunc.CreateTable("packages", query.ToString());

			ItemUpdate("Done packages");

			UpdateLabels("Creating", "Table:", "statuscodes");
			DbFunc.CreateTable("statuscodes", "CREATE TABLE statuscodes (dropdown int, disporder int, guidisplay nvarchar(6), developcode nvarchar(6), description nchar(25), createdate DateTime )");
			ItemUpdate("Done statuscodes");

			UpdateLabels("Creating", "Table:", "boxtypes");
			DbFunc.CreateTable("boxtypes", "CREATE TABLE boxtypes (boxcode nvarchar(9), description nchar(25))");
			ItemUpdate("Done boxtypes");



			// Removes customer rows whose createdate is more than 180 days old, using an ODBC date
			// literal; run on 2 July of a non-leap year, the cutoff is 3 January. n is the number
			// of rows deleted.
			UpdateLabels("Cleanup", "", "Customers");
			SqlStmt myStmt = new SqlStmt();
			DateTime dt = DateTime.Now;
			dt = dt.AddDays(-180);
			int		n = myStmt.ExecuteNonQuery("DELETE FROM customer WHERE createdate < {d '" + dt.ToString("yyyy-MM-dd") + "'}");
			myStmt.Close();

			// The count fills the ###0 placeholder, so 12 becomes "Deleted 12 old customers".
			ItemUpdate(n.ToString(Global.GetLang("Deleted ###0 old customers", "Effacer ###0 d'anciens clients")));


			diSql	= new DirectoryInfo("\\application\\tpd\\inbox\\");
			FileInfo[] files = diSql.GetFiles("*.txt");
			// Unlike the .sql scripts, the .txt files are not deleted here.
			foreach (FileInfo fi in files) 
			{
				fileName = "\\application\\tpd\\inbox\\" + fi.Name;
				UpdateLabels("Importing", "Text File:", fi.Name);

				if (!ProcessTXT(fileName))
				{
					ItemUpdate(Global.GetLang("Error in TXT Import!", "Error in TXT Import!"));
				}
			}

			UpdateLabels("Complete", "", "");
			// The form has no control box, so this button is the only way to close it.
			btnOk.Enabled = true;
		}

		/// <summary>
		/// Writes one import row to tableName. words[0] and words[1] hold the record type and
		/// subtype, so field n is read from words[n + 2]. A negative keyField skips the lookup and
		/// always inserts. Otherwise the row matching the key is found and updated only when the
		/// file's date at dateIndex is later than the stored one; an older or equal date counts as
		/// a duplicate.
		/// </summary>
		private void SaveStringList(string tableName, int keyField, int dateIndex,
			string[] fields, string[] types, int[] fieldLengths, int cnt, string[] words)
		{
			SqlStmt		myStmt = new SqlStmt();
			SqlHelper	mySql = new SqlHelper();
			DateTime	fileDate, dbDate;
			bool		isNew = true;
			string		outStr;
			int n, m;

			recs = 0;
			dups = 0;

			// Does record exist already?
			if (keyField >= 0)
			{
				// The key is passed through MaxLength with the column's length and has its single
				// quotes doubled before it goes into the SQL text.
				outStr = Global.MaxLength(words[keyField + 2], fieldLengths[keyField]);
				string selStr = "SELECT * FROM " + tableName + " WHERE " + fields[keyField] + " = '" + 
					outStr.Replace("'", "''") + "'";
				myStmt.Execute(selStr);
				if (myStmt.Read())
				{
					isNew = false;
					dbDate = myStmt.fetchDateTime(fields[dateIndex]);
					fileDate = Global.ParseTimeDate(words[dateIndex + 2]);
					if (DateTime.Compare(fileDate, dbDate) > 0)
					{
						recs++;
						for (n = 0, m = 2; n < cnt; n++)
						{
							if (types[n] == "D")
							{
								DateTime theTime = Global.ParseTimeDate(words[m]);
								mySql.Add(fields[n], theTime);
							}
							else if (types[n] == "B")
							{
								mySql.Add(fields[n], Convert.ToInt32(words[m]));
							}
							else
							{
								mySql.Add(fields[n], Global.MaxLength(words[m], fieldLengths[n]), true, false);
							}
							m++;
						}
						myStmt.ExecuteNonQuery(mySql.BuildUpdate("UPDATE " + tableName, " WHERE " + fields[keyField] + " = '" + 
							outStr.Replace("'", "''") + "'"));
					}
					else
					{
						dups++;
					}
				}
				myStmt.Close();
			}

			if (isNew)
			{
				recs++;
				for (n = 0, m = 2; n < cnt; n++)
				{
					if (types[n] == "D")
					{
						DateTime theTime = Global.ParseTimeDate(words[m]);
						mySql.Add(fields[n], theTime);
					}
					else if (types[n] == "B")
					{
						// A "B" value that fails to convert is stored as false instead of aborting
						// the import.
						try
						{
							mySql.Add(fields[n], Convert.ToInt32(words[m]));
						}
						catch
						{
							mySql.Add(fields[n], false);
						}
					}
					else
					{
						mySql.Add(fields[n], Global.MaxLength(words[m], fieldLengths[n]), true, false);
					}
					m++;
				}
				myStmt.ExecuteNonQuery(mySql.BuildInsert("INSERT INTO " + tableName));
			}
		}

		/// <summary>
		/// Sends a row to a table only when its type, subtype and word count all match; with
		/// CUSTFIELD_CNT 6, a customer row must have exactly 8 words, "C", "1" and six values. Rows
		/// of two words or fewer are ignored.
		/// </summary>
		void HandleTextInput(string[] words, ref bool delFlagS, ref bool delFlagI, ref bool delFlagB)
		{ 
			int    n, numWords;
        
			if ((numWords = words.Length) <= 2)
				return;

			n = 0;
			string recType		= words[n++].ToUpper();
			string subType		= words[n++];

			if (recType == "C" && subType == "1" && numWords == (CUSTFIELD_CNT + 2))
			{
				SaveStringList("customer", -1, 5, custFields, custTypes, custLengths, CUSTFIELD_CNT, words);
				DidCust = true;
			}


			if (recType == "S" && subType == "3"  && numWords == (STATUSFIELD_CNT + 2))
			{
				// The first status, service or box row in a file empties its table once and clears
				// the flag, so the file's rows replace the old contents. Customer rows are added
				// without clearing.
				if (delFlagS)
				{
					SqlStmt myStmtD = new SqlStmt();
					myStmtD.ExecuteNonQuery("DELETE FROM statuscodes");
					delFlagS = false;
				}
				// dateIndex 5 points at createdate, the last status column.
				SaveStringList("statuscodes", -1, (STATUSFIELD_CNT - 1), statusFields, statusTypes, statusLengths, STATUSFIELD_CNT, words);
			}

			if (recType == "I" && subType == "1"  && numWords == (SRVFIELD_CNT + 2))
			{
				if (delFlagI)
				{
					SqlStmt myStmtD = new SqlStmt();
					myStmtD.ExecuteNonQuery("DELETE FROM srvcodes");
					delFlagI = false;
				}

				SaveStringList("srvcodes", -1, -1, srvFields, srvTypes, srvLengths, SRVFIELD_CNT, words);
			}

			if (recType == "B" && subType == "1"  && numWords == (BOXFIELD_CNT + 2))
			{
				if (delFlagB)
				{
					SqlStmt myStmtD = new SqlStmt();
					myStmtD.ExecuteNonQuery("DELETE FROM boxtypes");
					delFlagB = false;
				}
				SaveStringList("boxtypes", -1, -1, boxFields, boxTypes, boxLengths, BOXFIELD_CNT, words);
			}
		}

		/// <summary>
		/// Returns true only if the file exists and opens. Progress is measured in file bytes read,
		/// not in rows.
		/// </summary>
		private bool ProcessTXT(string fileName)
		{
			bool		rValue = false;

			recs = 0;
			dups = 0;

			if (File.Exists(fileName))
			{
				SqlStmt		myStmt = new SqlStmt();
				SqlHelper	mySql = new SqlHelper();
				string[]	words;

				DidCust = false;

				Delim myFile = new Delim();

				if (myFile.Open(fileName, ","))
				{
					rValue = true;
					int				k = 0;
					bool	delFlagS = true, delFlagI = true, delFlagB = true;

					lblProgress.Visible = true;
					barProgress.Visible = true;
					barProgress.Minimum = 0;
					// FileSize and FilePosition are cast to int to fit the ProgressBar range.
					barProgress.Maximum = (int)myFile.FileSize;
					barProgress.Value = 0;

					while (myFile.ReadWords(out words))
					{
						HandleTextInput(words, ref delFlagS, ref delFlagI, ref delFlagB);

						// The bar moves on rows 0, 7, 14 and so on, so it is repainted less often.
						if ((k++ % 7) == 0)
						{
							barProgress.Value = (int)myFile.FilePosition;
						}
					}
					barProgress.Visible = false;
					lblProgress.Visible = false;
				}


				// After customer rows are imported, duplicate names are removed. Rows are read
				// sorted by name, then createdate, and id still holds the previous row's ndx when
				// the names are compared. For a name with rows created in March and May, the March
				// row is deleted and the May row kept.
				if (DidCust)
				{
					// The first row counts as a new name unless its name equals this starting
					// value.
					string lastName = "-=-=-=-";
					string thisName;
					int id = 0;
					myStmt.Execute("SELECT * FROM customer ORDER BY name,createdate");
					CultureInfo us = new CultureInfo( "en-US" );
					ArrayList dels = new ArrayList();
					while (myStmt.Read())
					{
						thisName = myStmt.fetch("name");
						if (thisName == lastName)
						{
							dels.Add("DELETE FROM customer WHERE ndx = " + id.ToString());
							recs--;
							dups++;
						}
						else
						{
							lastName = thisName;
						}
						id = myStmt.fetchInt("ndx");
					}
					// Deletes are collected first and run only after the reader is closed, because
					// the same statement object is reused to run them.
					myStmt.Close();
					foreach (string dstr in dels)
						myStmt.ExecuteNonQuery(dstr);
				}
			}
			return rValue;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.timer = new System.Windows.Forms.Timer();
			this.lblFileName = new System.Windows.Forms.Label();
			this.lblFile = new System.Windows.Forms.Label();
			this.lblProgress = new System.Windows.Forms.Label();
			this.barProgress = new System.Windows.Forms.ProgressBar();
			this.lblList = new System.Windows.Forms.Label();
			this.lstStatus = new System.Windows.Forms.ListBox();
			this.lblMethod = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			this.lblFileName.Location = new System.Drawing.Point(74, 38);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(145, 20);
			this.lblFile.Location = new System.Drawing.Point(13, 38);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(55, 20);
			this.lblFile.Text = "File:";
			this.lblProgress.Location = new System.Drawing.Point(13, 63);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(100, 18);
			this.lblProgress.Text = "Progress";
			this.lblProgress.Visible = false;
			this.barProgress.Location = new System.Drawing.Point(17, 80);
			this.barProgress.Name = "barProgress";
			this.barProgress.Size = new System.Drawing.Size(207, 22);
			this.barProgress.Visible = false;
			this.lblList.Location = new System.Drawing.Point(12, 110);
			this.lblList.Name = "lblList";
			this.lblList.Size = new System.Drawing.Size(100, 13);
			this.lblList.Text = "Output";
			this.lstStatus.Location = new System.Drawing.Point(12, 127);
			this.lstStatus.Name = "lstStatus";
			this.lstStatus.Size = new System.Drawing.Size(216, 128);
			this.lstStatus.TabIndex = 15;
			this.lblMethod.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lblMethod.Location = new System.Drawing.Point(8, 8);
			this.lblMethod.Name = "lblMethod";
			this.lblMethod.Size = new System.Drawing.Size(211, 22);
			this.lblMethod.Text = "Creating";
			this.btnOk.Enabled = false;
			this.btnOk.Location = new System.Drawing.Point(157, 265);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(71, 20);
			this.btnOk.TabIndex = 17;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click_1);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblFileName);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.barProgress);
			this.Controls.Add(this.lblList);
			this.Controls.Add(this.lstStatus);
			this.Controls.Add(this.lblMethod);
			this.MinimizeBox = false;
			this.Name = "frmSplash";
			this.Text = "UPS TPD";
			this.Load += new System.EventHandler(this.frmSplash_Load);
			this.ResumeLayout(false);
		}

		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
		}

		private void btnOk_Click_1(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
