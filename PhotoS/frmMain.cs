/*
 * Turns a loaded photo into a sketch. The user loads a photo, which is copied into myImage and
 * shown in a picture box sized to fit it. Each draw runs Canny edge detection on a copy of that
 * photo and opens the detected lines in a separate window. Two track bars set the shared
 * HighThreshold, LowThreshold and Sigma fields that every draw reads; these are computed at form
 * load and again on each scroll. Drawing stays disabled until a photo has loaded, and each draw
 * first asks the licensing class whether the user is licensed or still within the trial count.
 */
using System;
using Imaging;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace PhotoS
{
  /// <summary>
  /// Buttons and menu items call the same LoadImage and DrawContour methods, so both paths behave
  /// the same way.
  /// </summary>
  public class frmMain : System.Windows.Forms.Form
  {
    internal System.Windows.Forms.Button btnLoadImage;
    internal System.Windows.Forms.Button btnHelp;
    internal System.Windows.Forms.Button btnExit;
    internal System.Windows.Forms.OpenFileDialog ofdLoadImage;
    private System.Drawing.Bitmap myImage;
    private Imaging.Canny myCanny;
    internal System.Windows.Forms.Button btnDrawContour;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem menuFileRoot;
    private System.Windows.Forms.MenuItem menuLoadImage;
    private System.Windows.Forms.MenuItem menuHelpRoot;
    private System.Windows.Forms.MenuItem menuHelp;
    private System.Windows.Forms.MenuItem menuAbout;
    private System.Windows.Forms.MenuItem menuExit;
    private System.Windows.Forms.MenuItem menuBuy;
    private System.Windows.Forms.MenuItem menuEnter;
    private System.Windows.Forms.MenuItem menuLicenseRoot;
    private System.Windows.Forms.MenuItem menuEditRoot;
    private System.Windows.Forms.MenuItem menuDrawContour;
    private System.Windows.Forms.SaveFileDialog sfdSaveImage;
    private System.Drawing.Bitmap myContour;
    private System.Windows.Forms.TrackBar trbIntensity;
    private System.Windows.Forms.Label lblLighter;
    private System.Windows.Forms.Label lblDarker;
    private System.Windows.Forms.Label lblLessDetails;
    private System.Windows.Forms.Label lblMoreDetails;
    private System.Windows.Forms.TrackBar trbDetails;
    private System.Windows.Forms.PictureBox pbxPhoto;
    private System.ComponentModel.IContainer components = null;

    //colour enhancement
    private float ThresholdFrom = 0.45f;
    /// <summary>
    /// Intensity bar range for HighThreshold: a bar value of 100 gives 0.45 and a value of 0 gives
    /// 0.95.
    /// </summary>
    private float ThresholdTo = 0.95f;
    //sigma, i.e., smoothness
    private float SigmaFrom = 0.1f;
    /// <summary>
    /// Details bar range for Sigma: a bar value of 100 gives 0.1 and a value of 0 gives 5.0, so
    /// more detail means less smoothing.
    /// </summary>
    private float SigmaTo = 5.0f;
    //Detect Canny - setup values
    public float LowThreshold = 0.2f;
    /// <summary>
    /// These are starting values only; frmMain_Load overwrites all three from the track bars before
    /// any draw can run.
    /// </summary>
    public float HighThreshold = 0.8f;
    public float Sigma = 2.0f;

    private string myLicenseURL = "www.sketchvendor.example/photo-to-sketch/license.htm";
    //The number of contours which can be generated for a trial user
    private short TrialContours = 30;

    /// <summary>
    /// Fills the static licensing settings right after the controls are built, so they are in place
    /// before frmMain_Load calls CheckLicense.
    /// </summary>
    public frmMain()
    {
      // Required for Windows Form Designer support
      InitializeComponent();

      //Licensing module interface data
      Licensing.License.CompanyName = Application.CompanyName;
      Licensing.License.ProductName = Application.ProductName;
      Licensing.License.Key1 = 14;
      Licensing.License.Key2 = 16;
      Licensing.License.Key3 = 18;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Components are released only on an explicit Dispose call, not when the finalizer runs.
      if(disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

		#region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
        this.btnLoadImage = new System.Windows.Forms.Button();
        this.btnDrawContour = new System.Windows.Forms.Button();
        this.btnExit = new System.Windows.Forms.Button();
        this.ofdLoadImage = new System.Windows.Forms.OpenFileDialog();
        this.mainMenu = new System.Windows.Forms.MainMenu();
        this.menuFileRoot = new System.Windows.Forms.MenuItem();
        this.menuLoadImage = new System.Windows.Forms.MenuItem();
        this.menuExit = new System.Windows.Forms.MenuItem();
        this.menuEditRoot = new System.Windows.Forms.MenuItem();
        this.menuDrawContour = new System.Windows.Forms.MenuItem();
        this.menuLicenseRoot = new System.Windows.Forms.MenuItem();
        this.menuBuy = new System.Windows.Forms.MenuItem();
        this.menuEnter = new System.Windows.Forms.MenuItem();
        this.menuHelpRoot = new System.Windows.Forms.MenuItem();
        this.menuHelp = new System.Windows.Forms.MenuItem();
        this.menuAbout = new System.Windows.Forms.MenuItem();
        this.btnHelp = new System.Windows.Forms.Button();
        this.sfdSaveImage = new System.Windows.Forms.SaveFileDialog();
        this.trbIntensity = new System.Windows.Forms.TrackBar();
        this.lblLighter = new System.Windows.Forms.Label();
        this.lblDarker = new System.Windows.Forms.Label();
        this.lblMoreDetails = new System.Windows.Forms.Label();
        this.lblLessDetails = new System.Windows.Forms.Label();
        this.trbDetails = new System.Windows.Forms.TrackBar();
        this.pbxPhoto = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.trbIntensity)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.trbDetails)).BeginInit();
        this.SuspendLayout();
        // 
        // btnLoadImage
        // 
        this.btnLoadImage.Location = new System.Drawing.Point(32, 24);
        this.btnLoadImage.Name = "btnLoadImage";
        this.btnLoadImage.Size = new System.Drawing.Size(120, 32);
        this.btnLoadImage.TabIndex = 0;
        this.btnLoadImage.Text = "Load Photo";
        this.btnLoadImage.Click += new System.EventHandler(this.btnLoadImage_Click);
        // 
        // btnDrawContour
        // 
        this.btnDrawContour.Enabled = false;
        this.btnDrawContour.Location = new System.Drawing.Point(184, 24);
        this.btnDrawContour.Name = "btnDrawContour";
        this.btnDrawContour.Size = new System.Drawing.Size(120, 32);
        this.btnDrawContour.TabIndex = 2;
        this.btnDrawContour.Text = "Draw Sketch";
        this.btnDrawContour.Click += new System.EventHandler(this.btnDrawContour_Click);
        // 
        // btnExit
        // 
        this.btnExit.Location = new System.Drawing.Point(184, 72);
        this.btnExit.Name = "btnExit";
        this.btnExit.Size = new System.Drawing.Size(120, 32);
        this.btnExit.TabIndex = 3;
        this.btnExit.Text = "Exit";
        this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
        // 
        // mainMenu
        // 
        this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFileRoot,
            this.menuEditRoot,
            this.menuLicenseRoot,
            this.menuHelpRoot});
        // 
        // menuFileRoot
        // 
        this.menuFileRoot.Index = 0;
        this.menuFileRoot.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuLoadImage,
            this.menuExit});
        this.menuFileRoot.Text = "File";
        // 
        // menuLoadImage
        // 
        this.menuLoadImage.Index = 0;
        this.menuLoadImage.Text = "Load Photo";
        this.menuLoadImage.Click += new System.EventHandler(this.menuLoadImage_Click);
        // 
        // menuExit
        // 
        this.menuExit.Index = 1;
        this.menuExit.Text = "Exit";
        this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
        // 
        // menuEditRoot
        // 
        this.menuEditRoot.Index = 1;
        this.menuEditRoot.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuDrawContour});
        this.menuEditRoot.Text = "Edit";
        // 
        // menuDrawContour
        // 
        this.menuDrawContour.Enabled = false;
        this.menuDrawContour.Index = 0;
        this.menuDrawContour.Text = "Draw Sketch";
        this.menuDrawContour.Click += new System.EventHandler(this.menuDrawContour_Click);
        // 
        // menuLicenseRoot
        // 
        this.menuLicenseRoot.Index = 2;
        this.menuLicenseRoot.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuBuy,
            this.menuEnter});
        this.menuLicenseRoot.Text = "License";
        // 
        // menuBuy
        // 
        this.menuBuy.Index = 0;
        this.menuBuy.Text = "Buy License";
        this.menuBuy.Click += new System.EventHandler(this.menuBuy_Click);
        // 
        // menuEnter
        // 
        this.menuEnter.Index = 1;
        this.menuEnter.Text = "Enter License Number";
        this.menuEnter.Click += new System.EventHandler(this.menuEnter_Click);
        // 
        // menuHelpRoot
        // 
        this.menuHelpRoot.Index = 3;
        this.menuHelpRoot.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelp,
            this.menuAbout});
        this.menuHelpRoot.Text = "Help";
        // 
        // menuHelp
        // 
        this.menuHelp.Index = 0;
        this.menuHelp.Text = "Help";
        this.menuHelp.Click += new System.EventHandler(this.menuHelp_Click);
        // 
        // menuAbout
        // 
        this.menuAbout.Index = 1;
        this.menuAbout.Text = "About";
        this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
        // 
        // btnHelp
        // 
        this.btnHelp.Location = new System.Drawing.Point(32, 72);
        this.btnHelp.Name = "btnHelp";
        this.btnHelp.Size = new System.Drawing.Size(120, 32);
        this.btnHelp.TabIndex = 4;
        this.btnHelp.Text = "Help";
        this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
        // 
        // sfdSaveImage
        // 
        this.sfdSaveImage.DefaultExt = "jpeg";
        this.sfdSaveImage.Filter = "Jpeg files|*.jpeg";
        // 
        // trbIntensity
        // 
        this.trbIntensity.Location = new System.Drawing.Point(96, 136);
        this.trbIntensity.Maximum = 100;
        this.trbIntensity.Name = "trbIntensity";
        this.trbIntensity.Size = new System.Drawing.Size(160, 45);
        this.trbIntensity.TabIndex = 5;
        this.trbIntensity.Value = 70;
        this.trbIntensity.Scroll += new System.EventHandler(this.trbIntensity_Scroll);
        // 
        // lblLighter
        // 
        this.lblLighter.Location = new System.Drawing.Point(24, 144);
        this.lblLighter.Name = "lblLighter";
        this.lblLighter.Size = new System.Drawing.Size(64, 23);
        this.lblLighter.TabIndex = 6;
        this.lblLighter.Text = "Lighter";
        // 
        // lblDarker
        // 
        this.lblDarker.Location = new System.Drawing.Point(272, 136);
        this.lblDarker.Name = "lblDarker";
        this.lblDarker.Size = new System.Drawing.Size(64, 23);
        this.lblDarker.TabIndex = 7;
        this.lblDarker.Text = "Darker";
        // 
        // lblMoreDetails
        // 
        this.lblMoreDetails.Location = new System.Drawing.Point(264, 208);
        this.lblMoreDetails.Name = "lblMoreDetails";
        this.lblMoreDetails.Size = new System.Drawing.Size(72, 40);
        this.lblMoreDetails.TabIndex = 10;
        this.lblMoreDetails.Text = "More Details";
        // 
        // lblLessDetails
        // 
        this.lblLessDetails.Location = new System.Drawing.Point(8, 208);
        this.lblLessDetails.Name = "lblLessDetails";
        this.lblLessDetails.Size = new System.Drawing.Size(80, 32);
        this.lblLessDetails.TabIndex = 9;
        this.lblLessDetails.Text = "Fewer Details";
        // 
        // trbDetails
        // 
        this.trbDetails.Location = new System.Drawing.Point(96, 200);
        this.trbDetails.Maximum = 100;
        this.trbDetails.Name = "trbDetails";
        this.trbDetails.Size = new System.Drawing.Size(160, 45);
        this.trbDetails.TabIndex = 8;
        this.trbDetails.Value = 50;
        this.trbDetails.Scroll += new System.EventHandler(this.trbDetails_Scroll);
        // 
        // pbxPhoto
        // 
        this.pbxPhoto.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this.pbxPhoto.Location = new System.Drawing.Point(48, 264);
        this.pbxPhoto.Name = "pbxPhoto";
        this.pbxPhoto.Size = new System.Drawing.Size(248, 224);
        this.pbxPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pbxPhoto.TabIndex = 11;
        this.pbxPhoto.TabStop = false;
        // 
        // frmMain
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(344, 505);
        this.Controls.Add(this.pbxPhoto);
        this.Controls.Add(this.lblMoreDetails);
        this.Controls.Add(this.lblLessDetails);
        this.Controls.Add(this.trbDetails);
        this.Controls.Add(this.lblDarker);
        this.Controls.Add(this.lblLighter);
        this.Controls.Add(this.trbIntensity);
        this.Controls.Add(this.btnHelp);
        this.Controls.Add(this.btnExit);
        this.Controls.Add(this.btnDrawContour);
        this.Controls.Add(this.btnLoadImage);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Menu = this.mainMenu;
        this.Name = "frmMain";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "PhotoS";
        this.Load += new System.EventHandler(this.frmMain_Load);
        ((System.ComponentModel.ISupportInitialize)(this.trbIntensity)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.trbDetails)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Loads the chosen photo into myImage and fits the picture box to it; cancelling the dialog
    /// changes nothing.
    /// </summary>
    private void LoadImage()
    {
      if(ofdLoadImage.ShowDialog() == DialogResult.OK)
      {
        //display the image
        FileInfo fi = new FileInfo(ofdLoadImage.FileName);
        if(fi.Name != null)
        {
          //Load the image and display
          try
          {
            // The photo is copied into a new Bitmap and the file image is disposed at once,
            // because an Image from FromFile keeps its file open for as long as it lives.
            using(Image myFile = Image.FromFile(fi.FullName))
              myImage = new Bitmap(myFile);
          }
          catch(OutOfMemoryException)
          {
            //GDI+ reports a file that is no image it can read as out of memory
            MessageBox.Show("The file is not a photo that can be loaded.", "Load Photo");
            return;
          }
          //keep the photo position
          int x = pbxPhoto.Location.X;
          int y = pbxPhoto.Location.Y;
          //get minimum ratio to scale control
          float ratio = Math.Min((float)pbxPhoto.Width/myImage.Width, (float)pbxPhoto.Height/myImage.Height);          
          //set the size to the one of the original image
          pbxPhoto.Width = myImage.Width;
          pbxPhoto.Height = myImage.Height;
          //resize control to fit the image
          if(pbxPhoto.Image != null) pbxPhoto.Image.Dispose();
          pbxPhoto.Image = myImage;
          // Scaling the full-size box by the smaller ratio fits the photo within the box's
          // previous size and keeps its aspect. For example, a 248x224 box and a 1000x800 photo
          // give ratios 0.248 and 0.28, so the box ends at 248x198. The next load then fits into
          // that new size, not the designer size.
          pbxPhoto.Scale(ratio);
          // Scale also scales the location, so the saved position is put back afterwards.
          pbxPhoto.Location = new Point(x,y);

          //enable image draw button
          this.btnDrawContour.Enabled = true;
          // Drawing needs myImage, so these stay disabled until a photo has loaded.
          this.menuDrawContour.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Runs edge detection on the loaded photo and opens the sketch window, or sends an expired
    /// trial to the licence page.
    /// </summary>
    private void DrawContour()
    {
      //check if the user is licensed or not
      if(Licensing.License.Licensed || Licensing.License.CheckTrial(this.TrialContours))
      {
        //show a wait message
        Wait frmWait = new Wait();
	    // Refresh paints the wait window now, because the edge detection below runs on the UI
	    // thread and blocks painting until it returns.
	    frmWait.Show();
        //refresh
	    frmWait.Refresh();
	
        //use.. Detect Canny algorithm
        myCanny = new Canny((Bitmap)this.myImage.Clone(), this.Sigma, this.LowThreshold, this.HighThreshold);

	    //Draw the contour
	    frmContour myContour = new frmContour(myCanny.Lines,this.myImage.Width,this.myImage.Height,3);
	  
	    //and show it
        myContour.Show();
	  
	    //close wait message
	    frmWait.Close();
	    // The wait window is closed and released before the trial count is raised by one for this
	    // draw.
	    frmWait.Dispose();
	  
	    //the user used one trial
	    Licensing.License.AddTrial();
	  
	  }
	  else
	  {
	    //user is using a trial over 30 uses
	    frmExpired myExpired = new frmExpired(this.myLicenseURL);
	    // Shown modeless, so the main window stays usable.
	    myExpired.Show();
	  }
    }

    private void btnExit_Click(object sender, System.EventArgs e)
    {
      Application.Exit();
    }

    private void btnLoadImage_Click(object sender, System.EventArgs e)
    {
      LoadImage();      
    }

    private void btnDrawContour_Click(object sender, System.EventArgs e)
    {
      DrawContour();
    }

    /// <summary>
    /// WinForms needs a single-threaded apartment on the UI thread for the common dialogs, such as
    /// the open file dialog.
    /// </summary>
    [STAThread]
    public static void Main() 
    {
      Application.Run(new frmMain());      
    }

    private void btnHelp_Click(object sender, System.EventArgs e)
    {
      frmHelp myHelp = new frmHelp();
      myHelp.Show();
    }

    private void menuExit_Click(object sender, System.EventArgs e)
    {
      //Exit program
      Application.Exit();
    }

    private void menuLoadImage_Click(object sender, System.EventArgs e)
    {
      LoadImage();      
    }

    private void menuHelp_Click(object sender, System.EventArgs e)
    {
      frmHelp myHelp = new frmHelp();
      myHelp.Show();
    }

    /// <summary>
    /// Process.Start with a page address hands it to the shell, which opens it in the default
    /// browser.
    /// </summary>
    private void menuBuy_Click(object sender, System.EventArgs e)
    {
      //go to licensing page
      System.Diagnostics.Process.Start(this.myLicenseURL);
    }

    private void menuEnter_Click(object sender, System.EventArgs e)
    {
      //enter license
      frmLicense myLicense = new frmLicense();
      // Modal: this handler waits until the licence window closes.
      myLicense.ShowDialog();
    }

    private void menuAbout_Click(object sender, System.EventArgs e)
    {
      //display application info
      frmAbout myAbout = new frmAbout();
      myAbout.Show();
    }

    private void menuDrawContour_Click(object sender, System.EventArgs e)
    {
      DrawContour();
    }

    /// <summary>
    /// Computes the Canny settings from the designer values of the track bars. Intensity 70 gives
    /// High = 0.45 + 30*0.5/100 = 0.60 and Low = 0.15. Details 50 gives Sigma = 0.1 + 50*4.9/100 =
    /// 2.55.
    /// </summary>
    private void frmMain_Load(object sender, System.EventArgs e)
    {
      //if allready licensed - disable input license button
      if(Licensing.License.CheckLicense())
      {
        // Once a licence is confirmed, the options to buy or enter one are disabled.
        this.menuBuy.Enabled=false;
        this.menuEnter.Enabled=false;
      }

      //calculate the LowThreshold and HighThreshold of the Canny algorithm

      //Calculate colour / contrast
      this.HighThreshold = ThresholdFrom + (100-this.trbIntensity.Value)*(ThresholdTo - ThresholdFrom)/100;
      //High / Low is 4:1
      this.LowThreshold = this.HighThreshold/4;

      //Calculate detail of each data entry, ie Sigma
      this.Sigma = SigmaFrom + (100-this.trbDetails.Value)*(SigmaTo - SigmaFrom)/100;        
    }

    /// <summary>
    /// Low is always a quarter of High, so it ranges from 0.1125 to 0.2375. Only the fields change,
    /// so an open sketch window keeps its lines and the next draw uses the new values.
    /// </summary>
    private void trbIntensity_Scroll(object sender, System.EventArgs e)
    {
     //Calculate Threshold depending on scroll bar intensity
     this.HighThreshold = ThresholdFrom + (100-this.trbIntensity.Value)*(ThresholdTo - ThresholdFrom)/100;
     //High / Low is 4:1
     this.LowThreshold = this.HighThreshold/4;
    }

    /// <summary>
    /// Uses the same mapping as at load: a bar value of 0 gives Sigma 5.0 and a value of 100 gives
    /// 0.1.
    /// </summary>
    private void trbDetails_Scroll(object sender, System.EventArgs e)
    {
      //Calculate Sigma (smoothness of the data entry) depending on scroll bar intensity
      this.Sigma = SigmaFrom + (100-this.trbDetails.Value)*(SigmaTo - SigmaFrom)/100;
    }
  }
}
