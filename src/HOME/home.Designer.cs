namespace sync.HOME
{
    partial class home
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(home));
            this.lbl_version = new System.Windows.Forms.Label();
            this.btn_LocalIp = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_progress = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbtn_startTradingSync = new System.Windows.Forms.ToolStripMenuItem();
            this.sTARTSYNCTOLOCALToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbtn_openDatabaseFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbtn_exeFolerLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.dBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbtn_accessPathEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbtn_sqlPathEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.fIREBASECONNECTIONToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fIREBASESYNCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbtn_relinkMdbFile = new System.Windows.Forms.ToolStripMenuItem();
            this.oPENSERVICEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtn_openServices = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtn_installService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtn_uninstallService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtn_restartService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtn_startService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtn_stopService = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbtn_repair_mdbDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.uSERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbtn_setup = new System.Windows.Forms.ToolStripMenuItem();
            this.pASSWORDENCRYPTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.evraRoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rESETVIEWSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SETAUTODATABASEBACKUPPATHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbtn_softwaresUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbtn_downloadwin = new System.Windows.Forms.ToolStripMenuItem();
            this.dOWNLOADAPACHESERVERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarBtn_msRedrist = new System.Windows.Forms.ToolStripMenuItem();
            this.vToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eXEUPDATEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolbtn_login = new System.Windows.Forms.ToolStripMenuItem();
            this.rESTARTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mINIMIZEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sTARTUPPATHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eRRORToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cREATEDESKTOPSHORTCUTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtn_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.BTN_NOTEPAD = new System.Windows.Forms.ToolStripButton();
            this.lbl_gstin = new System.Windows.Forms.Label();
            this.lbl_mobile = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_runInBackground = new System.Windows.Forms.Button();
            this.syncLocalTimer = new System.Windows.Forms.Timer(this.components);
            this.syncServerTimer = new System.Windows.Forms.Timer(this.components);
            this.btn_sync = new System.Windows.Forms.Button();
            this.lbl_serverSync_tickCount = new System.Windows.Forms.Label();
            this.lbl_localsync_tickCount = new System.Windows.Forms.Label();
            this.lbl_softwaresType = new System.Windows.Forms.Label();
            this.lbl_versionNo = new System.Windows.Forms.Label();
            this.cmb_year = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbl_path = new System.Windows.Forms.Label();
            this.lbl_interval = new System.Windows.Forms.Label();
            this.autoUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.progressBar_firebase = new System.Windows.Forms.ProgressBar();
            this.lbl_persentfirebase = new System.Windows.Forms.Label();
            this.autoDataBaseBackupTimer = new System.Windows.Forms.Timer(this.components);
            this.lbl_domain = new System.Windows.Forms.Label();
            this.homeAlertGroupBox = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.linklabelForDatabasePath = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.homeAlertGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_version
            // 
            this.lbl_version.AutoSize = true;
            this.lbl_version.Location = new System.Drawing.Point(1497, -110);
            this.lbl_version.Name = "lbl_version";
            this.lbl_version.Size = new System.Drawing.Size(31, 20);
            this.lbl_version.TabIndex = 31;
            this.lbl_version.Text = "1.3";
            // 
            // btn_LocalIp
            // 
            this.btn_LocalIp.AutoSize = true;
            this.btn_LocalIp.BackColor = System.Drawing.SystemColors.Control;
            this.btn_LocalIp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_LocalIp.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_LocalIp.Location = new System.Drawing.Point(301, 57);
            this.btn_LocalIp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.btn_LocalIp.Name = "btn_LocalIp";
            this.btn_LocalIp.Size = new System.Drawing.Size(96, 20);
            this.btn_LocalIp.TabIndex = 33;
            this.btn_LocalIp.Text = "Ip Address";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(237, 57);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 20);
            this.label4.TabIndex = 32;
            this.label4.Text = "Local Ip:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(9, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 20);
            this.label1.TabIndex = 37;
            this.label1.Text = "Mobile Syncing service";
            // 
            // lbl_progress
            // 
            this.lbl_progress.AutoSize = true;
            this.lbl_progress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_progress.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_progress.Location = new System.Drawing.Point(12, 238);
            this.lbl_progress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_progress.Name = "lbl_progress";
            this.lbl_progress.Size = new System.Drawing.Size(53, 20);
            this.lbl_progress.TabIndex = 35;
            this.lbl_progress.Text = "status";
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.SystemColors.Control;
            this.progressBar1.Location = new System.Drawing.Point(13, 170);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(612, 39);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 34;
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowItemReorder = true;
            this.toolStrip1.BackColor = System.Drawing.Color.Silver;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton2,
            this.toolStripDropDownButton3,
            this.toolStripDropDownButton4,
            this.BTN_NOTEPAD});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(689, 34);
            this.toolStrip1.TabIndex = 40;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbtn_startTradingSync,
            this.sTARTSYNCTOLOCALToolStripMenuItem,
            this.toolbtn_openDatabaseFolder,
            this.toolbtn_exeFolerLocation,
            this.dBToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(82, 29);
            this.toolStripDropDownButton1.Text = "&HOME";
            // 
            // toolbtn_startTradingSync
            // 
            this.toolbtn_startTradingSync.Name = "toolbtn_startTradingSync";
            this.toolbtn_startTradingSync.Size = new System.Drawing.Size(357, 34);
            this.toolbtn_startTradingSync.Text = "&START SYNC TO SERVER";
            this.toolbtn_startTradingSync.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolbtn_startTradingSync.Click += new System.EventHandler(this.toolbtn_startTradingSync_Click);
            // 
            // sTARTSYNCTOLOCALToolStripMenuItem
            // 
            this.sTARTSYNCTOLOCALToolStripMenuItem.Name = "sTARTSYNCTOLOCALToolStripMenuItem";
            this.sTARTSYNCTOLOCALToolStripMenuItem.Size = new System.Drawing.Size(357, 34);
            this.sTARTSYNCTOLOCALToolStripMenuItem.Text = "S&TART SYNC TO LOCAL";
            this.sTARTSYNCTOLOCALToolStripMenuItem.Click += new System.EventHandler(this.sTARTSYNCTOLOCALToolStripMenuItem_Click);
            // 
            // toolbtn_openDatabaseFolder
            // 
            this.toolbtn_openDatabaseFolder.Name = "toolbtn_openDatabaseFolder";
            this.toolbtn_openDatabaseFolder.Size = new System.Drawing.Size(357, 34);
            this.toolbtn_openDatabaseFolder.Text = "&OPEN DATABASE";
            this.toolbtn_openDatabaseFolder.Click += new System.EventHandler(this.toolbtn_openDatabaseFolder_Click);
            // 
            // toolbtn_exeFolerLocation
            // 
            this.toolbtn_exeFolerLocation.Name = "toolbtn_exeFolerLocation";
            this.toolbtn_exeFolerLocation.Size = new System.Drawing.Size(357, 34);
            this.toolbtn_exeFolerLocation.Text = "OPEN EXE &FOLDER LOCATION ";
            this.toolbtn_exeFolerLocation.Click += new System.EventHandler(this.toolbtn_exeFolerLocation_Click);
            // 
            // dBToolStripMenuItem
            // 
            this.dBToolStripMenuItem.Name = "dBToolStripMenuItem";
            this.dBToolStripMenuItem.Size = new System.Drawing.Size(357, 34);
            this.dBToolStripMenuItem.Text = "DB";
            this.dBToolStripMenuItem.Click += new System.EventHandler(this.dBToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbtn_accessPathEdit,
            this.toolbtn_sqlPathEdit,
            this.fIREBASECONNECTIONToolStripMenuItem,
            this.fIREBASESYNCToolStripMenuItem,
            this.toolbtn_relinkMdbFile,
            this.oPENSERVICEToolStripMenuItem,
            this.toolbtn_repair_mdbDatabase,
            this.uSERToolStripMenuItem,
            this.toolbtn_setup,
            this.pASSWORDENCRYPTToolStripMenuItem,
            this.evraRoToolStripMenuItem,
            this.SETAUTODATABASEBACKUPPATHToolStripMenuItem});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(107, 29);
            this.toolStripDropDownButton2.Text = "&SETTINGS";
            // 
            // toolbtn_accessPathEdit
            // 
            this.toolbtn_accessPathEdit.Name = "toolbtn_accessPathEdit";
            this.toolbtn_accessPathEdit.Size = new System.Drawing.Size(388, 34);
            this.toolbtn_accessPathEdit.Text = "E&DIT PATH FOR ACCESS";
            this.toolbtn_accessPathEdit.Click += new System.EventHandler(this.toolbtn_accessPathEdit_Click);
            // 
            // toolbtn_sqlPathEdit
            // 
            this.toolbtn_sqlPathEdit.Name = "toolbtn_sqlPathEdit";
            this.toolbtn_sqlPathEdit.Size = new System.Drawing.Size(388, 34);
            this.toolbtn_sqlPathEdit.Text = "&EDIT PATH FOR SQL";
            this.toolbtn_sqlPathEdit.Click += new System.EventHandler(this.toolbtn_sqlPathEdit_Click);
            // 
            // fIREBASECONNECTIONToolStripMenuItem
            // 
            this.fIREBASECONNECTIONToolStripMenuItem.Name = "fIREBASECONNECTIONToolStripMenuItem";
            this.fIREBASECONNECTIONToolStripMenuItem.Size = new System.Drawing.Size(388, 34);
            this.fIREBASECONNECTIONToolStripMenuItem.Text = "&FIREBASE CONNECTION SETUP";
            this.fIREBASECONNECTIONToolStripMenuItem.Click += new System.EventHandler(this.fIREBASECONNECTIONToolStripMenuItem_Click);
            // 
            // fIREBASESYNCToolStripMenuItem
            // 
            this.fIREBASESYNCToolStripMenuItem.Name = "fIREBASESYNCToolStripMenuItem";
            this.fIREBASESYNCToolStripMenuItem.Size = new System.Drawing.Size(388, 34);
            this.fIREBASESYNCToolStripMenuItem.Text = "FIREBASE SYN&C";
            this.fIREBASESYNCToolStripMenuItem.Click += new System.EventHandler(this.fIREBASESYNCToolStripMenuItem_Click);
            // 
            // toolbtn_relinkMdbFile
            // 
            this.toolbtn_relinkMdbFile.Name = "toolbtn_relinkMdbFile";
            this.toolbtn_relinkMdbFile.Size = new System.Drawing.Size(388, 34);
            this.toolbtn_relinkMdbFile.Text = "&RELINK CONN TO MDB";
            this.toolbtn_relinkMdbFile.Click += new System.EventHandler(this.toolbtn_relinkMdbFile_Click);
            // 
            // oPENSERVICEToolStripMenuItem
            // 
            this.oPENSERVICEToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBtn_openServices,
            this.toolBtn_installService,
            this.toolBtn_uninstallService,
            this.toolBtn_restartService,
            this.toolBtn_startService,
            this.toolBtn_stopService});
            this.oPENSERVICEToolStripMenuItem.Name = "oPENSERVICEToolStripMenuItem";
            this.oPENSERVICEToolStripMenuItem.Size = new System.Drawing.Size(388, 34);
            this.oPENSERVICEToolStripMenuItem.Text = "&SERVICE";
            // 
            // toolBtn_openServices
            // 
            this.toolBtn_openServices.Name = "toolBtn_openServices";
            this.toolBtn_openServices.Size = new System.Drawing.Size(274, 34);
            this.toolBtn_openServices.Text = "&OPEN SERVICES";
            this.toolBtn_openServices.Click += new System.EventHandler(this.toolBtn_openServices_Click);
            // 
            // toolBtn_installService
            // 
            this.toolBtn_installService.Name = "toolBtn_installService";
            this.toolBtn_installService.Size = new System.Drawing.Size(274, 34);
            this.toolBtn_installService.Text = "INSTALL SERVICE";
            this.toolBtn_installService.Click += new System.EventHandler(this.toolBtn_installService_Click);
            // 
            // toolBtn_uninstallService
            // 
            this.toolBtn_uninstallService.Name = "toolBtn_uninstallService";
            this.toolBtn_uninstallService.Size = new System.Drawing.Size(274, 34);
            this.toolBtn_uninstallService.Text = "UNINSTALL SERVICE";
            this.toolBtn_uninstallService.Click += new System.EventHandler(this.toolBtn_uninstallService_Click);
            // 
            // toolBtn_restartService
            // 
            this.toolBtn_restartService.Name = "toolBtn_restartService";
            this.toolBtn_restartService.Size = new System.Drawing.Size(274, 34);
            this.toolBtn_restartService.Text = "RESTART SERVICE";
            this.toolBtn_restartService.Click += new System.EventHandler(this.toolBtn_restartService_Click);
            // 
            // toolBtn_startService
            // 
            this.toolBtn_startService.Name = "toolBtn_startService";
            this.toolBtn_startService.Size = new System.Drawing.Size(274, 34);
            this.toolBtn_startService.Text = "START SERVICE";
            this.toolBtn_startService.Click += new System.EventHandler(this.toolBtn_startService_Click);
            // 
            // toolBtn_stopService
            // 
            this.toolBtn_stopService.Name = "toolBtn_stopService";
            this.toolBtn_stopService.Size = new System.Drawing.Size(274, 34);
            this.toolBtn_stopService.Text = "STOP SERVICE";
            this.toolBtn_stopService.Click += new System.EventHandler(this.toolBtn_stopService_Click);
            // 
            // toolbtn_repair_mdbDatabase
            // 
            this.toolbtn_repair_mdbDatabase.Name = "toolbtn_repair_mdbDatabase";
            this.toolbtn_repair_mdbDatabase.Size = new System.Drawing.Size(388, 34);
            this.toolbtn_repair_mdbDatabase.Text = "REPAIR MDB DATABASE";
            this.toolbtn_repair_mdbDatabase.Click += new System.EventHandler(this.toolbtn_repair_mdbDatabase_Click);
            // 
            // uSERToolStripMenuItem
            // 
            this.uSERToolStripMenuItem.Name = "uSERToolStripMenuItem";
            this.uSERToolStripMenuItem.Size = new System.Drawing.Size(388, 34);
            this.uSERToolStripMenuItem.Text = "&USER";
            this.uSERToolStripMenuItem.Click += new System.EventHandler(this.uSERToolStripMenuItem_Click);
            // 
            // toolbtn_setup
            // 
            this.toolbtn_setup.Name = "toolbtn_setup";
            this.toolbtn_setup.Size = new System.Drawing.Size(388, 34);
            this.toolbtn_setup.Text = "SE&TUP";
            this.toolbtn_setup.Click += new System.EventHandler(this.toolbtn_setup_Click);
            // 
            // pASSWORDENCRYPTToolStripMenuItem
            // 
            this.pASSWORDENCRYPTToolStripMenuItem.Name = "pASSWORDENCRYPTToolStripMenuItem";
            this.pASSWORDENCRYPTToolStripMenuItem.Size = new System.Drawing.Size(388, 34);
            this.pASSWORDENCRYPTToolStripMenuItem.Text = "P&ASSWORD ENCRYPTION";
            this.pASSWORDENCRYPTToolStripMenuItem.Click += new System.EventHandler(this.pASSWORDENCRYPTToolStripMenuItem_Click);
            // 
            // evraRoToolStripMenuItem
            // 
            this.evraRoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rESETVIEWSToolStripMenuItem});
            this.evraRoToolStripMenuItem.Name = "evraRoToolStripMenuItem";
            this.evraRoToolStripMenuItem.Size = new System.Drawing.Size(388, 34);
            this.evraRoToolStripMenuItem.Text = "VIEW";
            // 
            // rESETVIEWSToolStripMenuItem
            // 
            this.rESETVIEWSToolStripMenuItem.Name = "rESETVIEWSToolStripMenuItem";
            this.rESETVIEWSToolStripMenuItem.Size = new System.Drawing.Size(219, 34);
            this.rESETVIEWSToolStripMenuItem.Text = "RESET VIEWS";
            this.rESETVIEWSToolStripMenuItem.Click += new System.EventHandler(this.rESETVIEWSToolStripMenuItem_Click);
            // 
            // SETAUTODATABASEBACKUPPATHToolStripMenuItem
            // 
            this.SETAUTODATABASEBACKUPPATHToolStripMenuItem.Name = "SETAUTODATABASEBACKUPPATHToolStripMenuItem";
            this.SETAUTODATABASEBACKUPPATHToolStripMenuItem.ShowShortcutKeys = false;
            this.SETAUTODATABASEBACKUPPATHToolStripMenuItem.Size = new System.Drawing.Size(388, 34);
            this.SETAUTODATABASEBACKUPPATHToolStripMenuItem.Text = "SET AUTO DATABASE BACKUP PATH";
            this.SETAUTODATABASEBACKUPPATHToolStripMenuItem.Click += new System.EventHandler(this.SETAUTODATABASEBACKUPPATHToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbtn_softwaresUpdate,
            this.toolbtn_downloadwin,
            this.dOWNLOADAPACHESERVERToolStripMenuItem,
            this.toolbarBtn_msRedrist,
            this.vToolStripMenuItem,
            this.eXEUPDATEToolStripMenuItem});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(143, 29);
            this.toolStripDropDownButton3.Text = "&DOWNLOADS";
            // 
            // toolbtn_softwaresUpdate
            // 
            this.toolbtn_softwaresUpdate.Name = "toolbtn_softwaresUpdate";
            this.toolbtn_softwaresUpdate.Size = new System.Drawing.Size(283, 34);
            this.toolbtn_softwaresUpdate.Text = "&SOFTWARES UPDATE";
            this.toolbtn_softwaresUpdate.Click += new System.EventHandler(this.toolbtn_softwaresUpdate_Click);
            // 
            // toolbtn_downloadwin
            // 
            this.toolbtn_downloadwin.Name = "toolbtn_downloadwin";
            this.toolbtn_downloadwin.Size = new System.Drawing.Size(283, 34);
            this.toolbtn_downloadwin.Text = "&WIN RAR";
            this.toolbtn_downloadwin.Click += new System.EventHandler(this.toolbtn_downloadwin_Click);
            // 
            // dOWNLOADAPACHESERVERToolStripMenuItem
            // 
            this.dOWNLOADAPACHESERVERToolStripMenuItem.Name = "dOWNLOADAPACHESERVERToolStripMenuItem";
            this.dOWNLOADAPACHESERVERToolStripMenuItem.Size = new System.Drawing.Size(283, 34);
            this.dOWNLOADAPACHESERVERToolStripMenuItem.Text = "&APACHE SERVER";
            this.dOWNLOADAPACHESERVERToolStripMenuItem.Click += new System.EventHandler(this.dOWNLOADAPACHESERVERToolStripMenuItem_Click);
            // 
            // toolbarBtn_msRedrist
            // 
            this.toolbarBtn_msRedrist.Name = "toolbarBtn_msRedrist";
            this.toolbarBtn_msRedrist.Size = new System.Drawing.Size(283, 34);
            this.toolbarBtn_msRedrist.Text = "&MS++2015";
            this.toolbarBtn_msRedrist.Click += new System.EventHandler(this.toolbarBtn_msRedrist_Click);
            // 
            // vToolStripMenuItem
            // 
            this.vToolStripMenuItem.Name = "vToolStripMenuItem";
            this.vToolStripMenuItem.Size = new System.Drawing.Size(283, 34);
            this.vToolStripMenuItem.Text = "&VFP ODBC";
            this.vToolStripMenuItem.Click += new System.EventHandler(this.vToolStripMenuItem_Click);
            // 
            // eXEUPDATEToolStripMenuItem
            // 
            this.eXEUPDATEToolStripMenuItem.Name = "eXEUPDATEToolStripMenuItem";
            this.eXEUPDATEToolStripMenuItem.Size = new System.Drawing.Size(283, 34);
            this.eXEUPDATEToolStripMenuItem.Text = "&EXE UPDATE";
            this.eXEUPDATEToolStripMenuItem.Click += new System.EventHandler(this.eXEUPDATEToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbtn_login,
            this.rESTARTToolStripMenuItem,
            this.mINIMIZEToolStripMenuItem,
            this.sTARTUPPATHToolStripMenuItem,
            this.eRRORToolStripMenuItem,
            this.cREATEDESKTOPSHORTCUTToolStripMenuItem,
            this.toolBtn_exit});
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(88, 29);
            this.toolStripDropDownButton4.Text = "&UTILITY";
            // 
            // toolbtn_login
            // 
            this.toolbtn_login.Name = "toolbtn_login";
            this.toolbtn_login.Size = new System.Drawing.Size(345, 34);
            this.toolbtn_login.Text = "&LOGIN";
            this.toolbtn_login.Click += new System.EventHandler(this.toolbtn_login_Click);
            // 
            // rESTARTToolStripMenuItem
            // 
            this.rESTARTToolStripMenuItem.Name = "rESTARTToolStripMenuItem";
            this.rESTARTToolStripMenuItem.Size = new System.Drawing.Size(345, 34);
            this.rESTARTToolStripMenuItem.Text = "&RESTART";
            this.rESTARTToolStripMenuItem.Click += new System.EventHandler(this.rESTARTToolStripMenuItem_Click);
            // 
            // mINIMIZEToolStripMenuItem
            // 
            this.mINIMIZEToolStripMenuItem.Name = "mINIMIZEToolStripMenuItem";
            this.mINIMIZEToolStripMenuItem.Size = new System.Drawing.Size(345, 34);
            this.mINIMIZEToolStripMenuItem.Text = "&MINIMIZE";
            this.mINIMIZEToolStripMenuItem.Click += new System.EventHandler(this.mINIMIZEToolStripMenuItem_Click);
            // 
            // sTARTUPPATHToolStripMenuItem
            // 
            this.sTARTUPPATHToolStripMenuItem.Name = "sTARTUPPATHToolStripMenuItem";
            this.sTARTUPPATHToolStripMenuItem.Size = new System.Drawing.Size(345, 34);
            this.sTARTUPPATHToolStripMenuItem.Text = "&START UP PATH";
            this.sTARTUPPATHToolStripMenuItem.Click += new System.EventHandler(this.sTARTUPPATHToolStripMenuItem_Click);
            // 
            // eRRORToolStripMenuItem
            // 
            this.eRRORToolStripMenuItem.Name = "eRRORToolStripMenuItem";
            this.eRRORToolStripMenuItem.Size = new System.Drawing.Size(345, 34);
            this.eRRORToolStripMenuItem.Text = "&ERROR";
            this.eRRORToolStripMenuItem.Click += new System.EventHandler(this.eRRORToolStripMenuItem_Click);
            // 
            // cREATEDESKTOPSHORTCUTToolStripMenuItem
            // 
            this.cREATEDESKTOPSHORTCUTToolStripMenuItem.Name = "cREATEDESKTOPSHORTCUTToolStripMenuItem";
            this.cREATEDESKTOPSHORTCUTToolStripMenuItem.Size = new System.Drawing.Size(345, 34);
            this.cREATEDESKTOPSHORTCUTToolStripMenuItem.Text = "&CREATE DESKTOP SHORTCUT";
            this.cREATEDESKTOPSHORTCUTToolStripMenuItem.Click += new System.EventHandler(this.cREATEDESKTOPSHORTCUTToolStripMenuItem_Click);
            // 
            // toolBtn_exit
            // 
            this.toolBtn_exit.Name = "toolBtn_exit";
            this.toolBtn_exit.Size = new System.Drawing.Size(345, 34);
            this.toolBtn_exit.Text = "&QUIT";
            this.toolBtn_exit.Click += new System.EventHandler(this.toolBtn_exit_Click);
            // 
            // BTN_NOTEPAD
            // 
            this.BTN_NOTEPAD.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.BTN_NOTEPAD.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BTN_NOTEPAD.Image = ((System.Drawing.Image)(resources.GetObject("BTN_NOTEPAD.Image")));
            this.BTN_NOTEPAD.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTN_NOTEPAD.Name = "BTN_NOTEPAD";
            this.BTN_NOTEPAD.Size = new System.Drawing.Size(99, 29);
            this.BTN_NOTEPAD.Text = "&NOTE PAD";
            this.BTN_NOTEPAD.Click += new System.EventHandler(this.BTN_NOTEPAD_Click);
            // 
            // lbl_gstin
            // 
            this.lbl_gstin.AutoSize = true;
            this.lbl_gstin.ForeColor = System.Drawing.Color.MediumVioletRed;
            this.lbl_gstin.Location = new System.Drawing.Point(237, 83);
            this.lbl_gstin.Name = "lbl_gstin";
            this.lbl_gstin.Size = new System.Drawing.Size(43, 20);
            this.lbl_gstin.TabIndex = 41;
            this.lbl_gstin.Text = "gstin";
            // 
            // lbl_mobile
            // 
            this.lbl_mobile.AutoSize = true;
            this.lbl_mobile.ForeColor = System.Drawing.Color.MediumVioletRed;
            this.lbl_mobile.Location = new System.Drawing.Point(237, 107);
            this.lbl_mobile.Name = "lbl_mobile";
            this.lbl_mobile.Size = new System.Drawing.Size(46, 20);
            this.lbl_mobile.TabIndex = 42;
            this.lbl_mobile.Text = "email";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "UNIQUE";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openDatabaseToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.restoreToolStripMenuItem,
            this.quitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(208, 132);
            // 
            // openDatabaseToolStripMenuItem
            // 
            this.openDatabaseToolStripMenuItem.Name = "openDatabaseToolStripMenuItem";
            this.openDatabaseToolStripMenuItem.Size = new System.Drawing.Size(207, 32);
            this.openDatabaseToolStripMenuItem.Text = "Open Database";
            this.openDatabaseToolStripMenuItem.Click += new System.EventHandler(this.openDatabaseToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(207, 32);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Size = new System.Drawing.Size(207, 32);
            this.restoreToolStripMenuItem.Text = "Restore";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(207, 32);
            this.quitToolStripMenuItem.Text = "Quit";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // btn_runInBackground
            // 
            this.btn_runInBackground.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_runInBackground.Location = new System.Drawing.Point(254, 273);
            this.btn_runInBackground.Name = "btn_runInBackground";
            this.btn_runInBackground.Size = new System.Drawing.Size(210, 34);
            this.btn_runInBackground.TabIndex = 43;
            this.btn_runInBackground.Text = "RUN IN BACKGROUND";
            this.btn_runInBackground.UseVisualStyleBackColor = true;
            this.btn_runInBackground.Click += new System.EventHandler(this.btn_runInBackground_Click);
            // 
            // syncLocalTimer
            // 
            this.syncLocalTimer.Interval = 1000000000;
            this.syncLocalTimer.Tick += new System.EventHandler(this.syncLocalTimer_Tick);
            // 
            // syncServerTimer
            // 
            this.syncServerTimer.Interval = 1000000000;
            this.syncServerTimer.Tick += new System.EventHandler(this.syncServerTimer_Tick);
            // 
            // btn_sync
            // 
            this.btn_sync.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_sync.Location = new System.Drawing.Point(27, 272);
            this.btn_sync.Name = "btn_sync";
            this.btn_sync.Size = new System.Drawing.Size(210, 34);
            this.btn_sync.TabIndex = 44;
            this.btn_sync.Text = "UPDATE";
            this.btn_sync.UseVisualStyleBackColor = true;
            this.btn_sync.Click += new System.EventHandler(this.btn_sync_Click);
            // 
            // lbl_serverSync_tickCount
            // 
            this.lbl_serverSync_tickCount.AutoSize = true;
            this.lbl_serverSync_tickCount.Location = new System.Drawing.Point(526, 281);
            this.lbl_serverSync_tickCount.Name = "lbl_serverSync_tickCount";
            this.lbl_serverSync_tickCount.Size = new System.Drawing.Size(18, 20);
            this.lbl_serverSync_tickCount.TabIndex = 45;
            this.lbl_serverSync_tickCount.Text = "0";
            // 
            // lbl_localsync_tickCount
            // 
            this.lbl_localsync_tickCount.AutoSize = true;
            this.lbl_localsync_tickCount.Location = new System.Drawing.Point(478, 281);
            this.lbl_localsync_tickCount.Name = "lbl_localsync_tickCount";
            this.lbl_localsync_tickCount.Size = new System.Drawing.Size(18, 20);
            this.lbl_localsync_tickCount.TabIndex = 46;
            this.lbl_localsync_tickCount.Text = "0";
            // 
            // lbl_softwaresType
            // 
            this.lbl_softwaresType.AutoSize = true;
            this.lbl_softwaresType.ForeColor = System.Drawing.Color.MediumVioletRed;
            this.lbl_softwaresType.Location = new System.Drawing.Point(16, 50);
            this.lbl_softwaresType.Name = "lbl_softwaresType";
            this.lbl_softwaresType.Size = new System.Drawing.Size(50, 20);
            this.lbl_softwaresType.TabIndex = 47;
            this.lbl_softwaresType.Text = "TYPE";
            // 
            // lbl_versionNo
            // 
            this.lbl_versionNo.AutoSize = true;
            this.lbl_versionNo.Location = new System.Drawing.Point(635, 50);
            this.lbl_versionNo.Name = "lbl_versionNo";
            this.lbl_versionNo.Size = new System.Drawing.Size(31, 20);
            this.lbl_versionNo.TabIndex = 48;
            this.lbl_versionNo.Text = "3.5";
            this.lbl_versionNo.Click += new System.EventHandler(this.lbl_versionNo_Click);
            // 
            // cmb_year
            // 
            this.cmb_year.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_year.FormattingEnabled = true;
            this.cmb_year.Items.AddRange(new object[] {
            "CURRENT_YEAR",
            "LAST_YEAR"});
            this.cmb_year.Location = new System.Drawing.Point(19, 26);
            this.cmb_year.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmb_year.Name = "cmb_year";
            this.cmb_year.Size = new System.Drawing.Size(170, 28);
            this.cmb_year.TabIndex = 3;
            this.cmb_year.SelectedIndexChanged += new System.EventHandler(this.cmb_year_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmb_year);
            this.groupBox1.Location = new System.Drawing.Point(13, 73);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(207, 69);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Year";
            // 
            // lbl_path
            // 
            this.lbl_path.AutoSize = true;
            this.lbl_path.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_path.Location = new System.Drawing.Point(16, 309);
            this.lbl_path.Name = "lbl_path";
            this.lbl_path.Size = new System.Drawing.Size(28, 20);
            this.lbl_path.TabIndex = 49;
            this.lbl_path.Text = "P1";
            this.lbl_path.Click += new System.EventHandler(this.lbl_path_Click);
            // 
            // lbl_interval
            // 
            this.lbl_interval.AutoSize = true;
            this.lbl_interval.ForeColor = System.Drawing.Color.MediumVioletRed;
            this.lbl_interval.Location = new System.Drawing.Point(237, 132);
            this.lbl_interval.Name = "lbl_interval";
            this.lbl_interval.Size = new System.Drawing.Size(61, 20);
            this.lbl_interval.TabIndex = 50;
            this.lbl_interval.Text = "Interval";
            // 
            // autoUpdateTimer
            // 
            this.autoUpdateTimer.Interval = 18000000;
            this.autoUpdateTimer.Tick += new System.EventHandler(this.autoUpdateTimer_Tick);
            // 
            // progressBar_firebase
            // 
            this.progressBar_firebase.BackColor = System.Drawing.SystemColors.Control;
            this.progressBar_firebase.Location = new System.Drawing.Point(13, 214);
            this.progressBar_firebase.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.progressBar_firebase.Name = "progressBar_firebase";
            this.progressBar_firebase.Size = new System.Drawing.Size(612, 10);
            this.progressBar_firebase.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar_firebase.TabIndex = 51;
            this.progressBar_firebase.Click += new System.EventHandler(this.progressBar_firebase_Click);
            // 
            // lbl_persentfirebase
            // 
            this.lbl_persentfirebase.AutoSize = true;
            this.lbl_persentfirebase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_persentfirebase.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_persentfirebase.Location = new System.Drawing.Point(623, 210);
            this.lbl_persentfirebase.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_persentfirebase.Name = "lbl_persentfirebase";
            this.lbl_persentfirebase.Size = new System.Drawing.Size(32, 20);
            this.lbl_persentfirebase.TabIndex = 52;
            this.lbl_persentfirebase.Text = "0%";
            // 
            // autoDataBaseBackupTimer
            // 
            this.autoDataBaseBackupTimer.Interval = 3000;
            this.autoDataBaseBackupTimer.Tick += new System.EventHandler(this.autoDataBaseBackupTimer_Tick);
            // 
            // lbl_domain
            // 
            this.lbl_domain.AutoSize = true;
            this.lbl_domain.Location = new System.Drawing.Point(635, 83);
            this.lbl_domain.Name = "lbl_domain";
            this.lbl_domain.Size = new System.Drawing.Size(0, 20);
            this.lbl_domain.TabIndex = 53;
            this.lbl_domain.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // homeAlertGroupBox
            // 
            this.homeAlertGroupBox.Controls.Add(this.label5);
            this.homeAlertGroupBox.Controls.Add(this.label3);
            this.homeAlertGroupBox.Controls.Add(this.linklabelForDatabasePath);
            this.homeAlertGroupBox.Controls.Add(this.label2);
            this.homeAlertGroupBox.ForeColor = System.Drawing.Color.Brown;
            this.homeAlertGroupBox.Location = new System.Drawing.Point(8, 334);
            this.homeAlertGroupBox.Name = "homeAlertGroupBox";
            this.homeAlertGroupBox.Size = new System.Drawing.Size(669, 187);
            this.homeAlertGroupBox.TabIndex = 54;
            this.homeAlertGroupBox.TabStop = false;
            this.homeAlertGroupBox.Text = "Terms:";
            this.homeAlertGroupBox.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 98);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(530, 20);
            this.label5.TabIndex = 3;
            this.label5.Text = "3.Hamare software me  apke databse ka  koi cloud backup nahi rehta  hai.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(635, 20);
            this.label3.TabIndex = 2;
            this.label3.Text = "2.Niche vali location pe apka pichle 15 din ka backup mil jayega. apke empire loc. ke alava";
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // linklabelForDatabasePath
            // 
            this.linklabelForDatabasePath.AutoSize = true;
            this.linklabelForDatabasePath.Location = new System.Drawing.Point(20, 69);
            this.linklabelForDatabasePath.Name = "linklabelForDatabasePath";
            this.linklabelForDatabasePath.Size = new System.Drawing.Size(41, 20);
            this.linklabelForDatabasePath.TabIndex = 1;
            this.linklabelForDatabasePath.TabStop = true;
            this.linklabelForDatabasePath.Text = "path";
            this.linklabelForDatabasePath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklabelForDatabasePath_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(567, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "1.Hamara softwares se apke database ki copy banake usse data read hota hai.";
            // 
            // home
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(689, 543);
            this.Controls.Add(this.homeAlertGroupBox);
            this.Controls.Add(this.lbl_domain);
            this.Controls.Add(this.lbl_persentfirebase);
            this.Controls.Add(this.progressBar_firebase);
            this.Controls.Add(this.lbl_interval);
            this.Controls.Add(this.lbl_path);
            this.Controls.Add(this.lbl_versionNo);
            this.Controls.Add(this.lbl_softwaresType);
            this.Controls.Add(this.lbl_localsync_tickCount);
            this.Controls.Add(this.lbl_serverSync_tickCount);
            this.Controls.Add(this.btn_sync);
            this.Controls.Add(this.btn_runInBackground);
            this.Controls.Add(this.lbl_mobile);
            this.Controls.Add(this.lbl_gstin);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_progress);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btn_LocalIp);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbl_version);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "home";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Home";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.home_FormClosed);
            this.Load += new System.EventHandler(this.home_Load);
            this.SizeChanged += new System.EventHandler(this.home_SizeChanged);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.homeAlertGroupBox.ResumeLayout(false);
            this.homeAlertGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbl_version;
        private System.Windows.Forms.Label btn_LocalIp;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_progress;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_startTradingSync;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_openDatabaseFolder;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_exeFolerLocation;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_sqlPathEdit;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_accessPathEdit;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_relinkMdbFile;
        private System.Windows.Forms.ToolStripMenuItem oPENSERVICEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolBtn_installService;
        private System.Windows.Forms.ToolStripMenuItem toolBtn_uninstallService;
        private System.Windows.Forms.ToolStripMenuItem toolBtn_startService;
        private System.Windows.Forms.ToolStripMenuItem toolBtn_stopService;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_softwaresUpdate;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_downloadwin;
        private System.Windows.Forms.ToolStripMenuItem toolBtn_restartService;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_repair_mdbDatabase;
        private System.Windows.Forms.ToolStripMenuItem dOWNLOADAPACHESERVERToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolbarBtn_msRedrist;
        private System.Windows.Forms.Label lbl_gstin;
        private System.Windows.Forms.Label lbl_mobile;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quitToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton4;
        private System.Windows.Forms.ToolStripMenuItem toolBtn_exit;
        private System.Windows.Forms.ToolStripMenuItem openDatabaseToolStripMenuItem;
        private System.Windows.Forms.Button btn_runInBackground;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_login;
        private System.Windows.Forms.ToolStripMenuItem mINIMIZEToolStripMenuItem;
        private System.Windows.Forms.Timer syncLocalTimer;
        private System.Windows.Forms.Timer syncServerTimer;
        private System.Windows.Forms.Button btn_sync;
        private System.Windows.Forms.ToolStripMenuItem eRRORToolStripMenuItem;
        private System.Windows.Forms.Label lbl_serverSync_tickCount;
        private System.Windows.Forms.Label lbl_localsync_tickCount;
        private System.Windows.Forms.Label lbl_softwaresType;
        private System.Windows.Forms.ToolStripMenuItem sTARTSYNCTOLOCALToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rESTARTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uSERToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton BTN_NOTEPAD;
        private System.Windows.Forms.Label lbl_versionNo;
        public System.Windows.Forms.ComboBox cmb_year;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripMenuItem toolbtn_setup;
        private System.Windows.Forms.Label lbl_path;
        private System.Windows.Forms.ToolStripMenuItem sTARTUPPATHToolStripMenuItem;
        private System.Windows.Forms.Label lbl_interval;
        private System.Windows.Forms.Timer autoUpdateTimer;
        private System.Windows.Forms.ToolStripMenuItem cREATEDESKTOPSHORTCUTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fIREBASECONNECTIONToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fIREBASESYNCToolStripMenuItem;
        private System.Windows.Forms.ProgressBar progressBar_firebase;
        private System.Windows.Forms.Label lbl_persentfirebase;
        private System.Windows.Forms.ToolStripMenuItem vToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolBtn_openServices;
        private System.Windows.Forms.ToolStripMenuItem pASSWORDENCRYPTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem evraRoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rESETVIEWSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dBToolStripMenuItem;
        private System.Windows.Forms.Timer autoDataBaseBackupTimer;
        private System.Windows.Forms.ToolStripMenuItem SETAUTODATABASEBACKUPPATHToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eXEUPDATEToolStripMenuItem;
        private System.Windows.Forms.Label lbl_domain;
        private System.Windows.Forms.GroupBox homeAlertGroupBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel linklabelForDatabasePath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
    }
}
