#pragma warning disable 1591

namespace ArtWaver
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bnToExe = new System.Windows.Forms.ToolStripMenuItem();
            this.bnToScr = new System.Windows.Forms.ToolStripMenuItem();
            this.bnToSwf = new System.Windows.Forms.ToolStripMenuItem();
            this.bnToGif = new System.Windows.Forms.ToolStripMenuItem();
            this.bnToImg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.brushSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.workPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startupdialogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomNormalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sceneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hideShowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHideMasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fillAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MaskExport = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMaskFromToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.webToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.samplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pRegistration = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MainTool = new System.Windows.Forms.ToolStrip();
            this.bnNew = new System.Windows.Forms.ToolStripButton();
            this.bnOpen = new System.Windows.Forms.ToolStripButton();
            this.bnSave = new System.Windows.Forms.ToolStripButton();
            this.bnExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.bn1ToExe = new System.Windows.Forms.ToolStripMenuItem();
            this.bn1ToScr = new System.Windows.Forms.ToolStripMenuItem();
            this.bn1ToSwf = new System.Windows.Forms.ToolStripMenuItem();
            this.bn1ToGif = new System.Windows.Forms.ToolStripMenuItem();
            this.bn1ToImg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bnLoadPic = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bnUndo = new System.Windows.Forms.ToolStripButton();
            this.bnRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.bnBrush = new System.Windows.Forms.ToolStripButton();
            this.bnEraser = new System.Windows.Forms.ToolStripButton();
            this.bnBrushSet = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.bnMaskVisible = new System.Windows.Forms.ToolStripButton();
            this.fastMask = new System.Windows.Forms.ToolStripSplitButton();
            this.bnFillMask = new System.Windows.Forms.ToolStripButton();
            this.bnClearMask = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cbZoom = new System.Windows.Forms.ToolStripComboBox();
            this.bnZoomMin = new System.Windows.Forms.ToolStripButton();
            this.bnZoomMax = new System.Windows.Forms.ToolStripButton();
            this.bnZoomAll = new System.Windows.Forms.ToolStripButton();
            this.trToolPanel = new System.Windows.Forms.Timer(this.components);
            this.plTools = new System.Windows.Forms.Panel();
            this.plEditor = new System.Windows.Forms.ContainerControl();
            this.plLayer = new System.Windows.Forms.Panel();
            this.tbLayerName = new System.Windows.Forms.TextBox();
            this.llLayerName = new System.Windows.Forms.Label();
            this.llLayerType = new System.Windows.Forms.Label();
            this.llLType = new System.Windows.Forms.Label();
            this.tsLayers = new System.Windows.Forms.ToolStrip();
            this.bnDelLayer = new System.Windows.Forms.ToolStripButton();
            this.bnAddLayer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.bnDown = new System.Windows.Forms.ToolStripButton();
            this.bnUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.lbLayers = new ctrls.LayerList(this.components);
            this.ppLayer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addBeforeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAfterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plToolHide = new System.Windows.Forms.Panel();
            this.ilToolPanel = new System.Windows.Forms.ImageList(this.components);
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.plView = new ctrls.viewpanel();
            this.bnImageOpenHelper = new System.Windows.Forms.Button();
            this.MainMenu.SuspendLayout();
            this.MainTool.SuspendLayout();
            this.plTools.SuspendLayout();
            this.plLayer.SuspendLayout();
            this.tsLayers.SuspendLayout();
            this.ppLayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.sceneToolStripMenuItem,
            this.layerToolStripMenuItem,
            this.maskToolStripMenuItem,
            this.webToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.MainMenu, "MainMenu");
            this.MainMenu.Name = "MainMenu";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripSeparator7,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Click += new System.EventHandler(this.bnNew_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.bnOpen_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.bnSave_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bnToExe,
            this.bnToScr,
            this.bnToSwf,
            this.bnToGif,
            this.bnToImg});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            // 
            // bnToExe
            // 
            this.bnToExe.Name = "bnToExe";
            resources.ApplyResources(this.bnToExe, "bnToExe");
            this.bnToExe.Click += new System.EventHandler(this.bnToExe_Click);
            // 
            // bnToScr
            // 
            this.bnToScr.Name = "bnToScr";
            resources.ApplyResources(this.bnToScr, "bnToScr");
            this.bnToScr.Click += new System.EventHandler(this.bnToScr_Click);
            // 
            // bnToSwf
            // 
            this.bnToSwf.Name = "bnToSwf";
            resources.ApplyResources(this.bnToSwf, "bnToSwf");
            this.bnToSwf.Click += new System.EventHandler(this.bnToSwf_Click);
            // 
            // bnToGif
            // 
            this.bnToGif.Name = "bnToGif";
            resources.ApplyResources(this.bnToGif, "bnToGif");
            this.bnToGif.Click += new System.EventHandler(this.bnToGif_Click);
            // 
            // bnToImg
            // 
            this.bnToImg.Name = "bnToImg";
            resources.ApplyResources(this.bnToImg, "bnToImg");
            this.bnToImg.Click += new System.EventHandler(this.bnToImg_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbUndo,
            this.tsbRedo});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // tsbUndo
            // 
            this.tsbUndo.Name = "tsbUndo";
            resources.ApplyResources(this.tsbUndo, "tsbUndo");
            this.tsbUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // tsbRedo
            // 
            this.tsbRedo.Name = "tsbRedo";
            resources.ApplyResources(this.tsbRedo, "tsbRedo");
            this.tsbRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.brushSettingsToolStripMenuItem,
            this.workPanelToolStripMenuItem,
            this.startupdialogToolStripMenuItem,
            this.zoomToolStripMenuItem,
            this.zoomOutToolStripMenuItem,
            this.zoomNormalToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // brushSettingsToolStripMenuItem
            // 
            this.brushSettingsToolStripMenuItem.Name = "brushSettingsToolStripMenuItem";
            resources.ApplyResources(this.brushSettingsToolStripMenuItem, "brushSettingsToolStripMenuItem");
            this.brushSettingsToolStripMenuItem.Click += new System.EventHandler(this.bnBrushSet_Click);
            // 
            // workPanelToolStripMenuItem
            // 
            this.workPanelToolStripMenuItem.Name = "workPanelToolStripMenuItem";
            resources.ApplyResources(this.workPanelToolStripMenuItem, "workPanelToolStripMenuItem");
            this.workPanelToolStripMenuItem.Click += new System.EventHandler(this.plToolHide_Click);
            // 
            // startupdialogToolStripMenuItem
            // 
            this.startupdialogToolStripMenuItem.Name = "startupdialogToolStripMenuItem";
            resources.ApplyResources(this.startupdialogToolStripMenuItem, "startupdialogToolStripMenuItem");
            this.startupdialogToolStripMenuItem.Click += new System.EventHandler(this.startupdialogToolStripMenuItem_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            resources.ApplyResources(this.zoomToolStripMenuItem, "zoomToolStripMenuItem");
            this.zoomToolStripMenuItem.Click += new System.EventHandler(this.bnZoomMax_Click);
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            resources.ApplyResources(this.zoomOutToolStripMenuItem, "zoomOutToolStripMenuItem");
            this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.bnZoomMin_Click);
            // 
            // zoomNormalToolStripMenuItem
            // 
            this.zoomNormalToolStripMenuItem.Name = "zoomNormalToolStripMenuItem";
            resources.ApplyResources(this.zoomNormalToolStripMenuItem, "zoomNormalToolStripMenuItem");
            this.zoomNormalToolStripMenuItem.Click += new System.EventHandler(this.bnZoomAll_Click);
            // 
            // sceneToolStripMenuItem
            // 
            this.sceneToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changePictureToolStripMenuItem});
            this.sceneToolStripMenuItem.Name = "sceneToolStripMenuItem";
            resources.ApplyResources(this.sceneToolStripMenuItem, "sceneToolStripMenuItem");
            // 
            // changePictureToolStripMenuItem
            // 
            this.changePictureToolStripMenuItem.Name = "changePictureToolStripMenuItem";
            resources.ApplyResources(this.changePictureToolStripMenuItem, "changePictureToolStripMenuItem");
            this.changePictureToolStripMenuItem.Click += new System.EventHandler(this.bnLoadPic_Click);
            // 
            // layerToolStripMenuItem
            // 
            this.layerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem1,
            this.moveUpToolStripMenuItem1,
            this.moveDownToolStripMenuItem1,
            this.hideShowToolStripMenuItem});
            this.layerToolStripMenuItem.Name = "layerToolStripMenuItem";
            resources.ApplyResources(this.layerToolStripMenuItem, "layerToolStripMenuItem");
            this.layerToolStripMenuItem.Click += new System.EventHandler(this.layerToolStripMenuItem_Click);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.bnAddLayer_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            resources.ApplyResources(this.deleteToolStripMenuItem1, "deleteToolStripMenuItem1");
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.bnDelLayer_Click);
            // 
            // moveUpToolStripMenuItem1
            // 
            this.moveUpToolStripMenuItem1.Name = "moveUpToolStripMenuItem1";
            resources.ApplyResources(this.moveUpToolStripMenuItem1, "moveUpToolStripMenuItem1");
            this.moveUpToolStripMenuItem1.Click += new System.EventHandler(this.bnUp_Click);
            // 
            // moveDownToolStripMenuItem1
            // 
            this.moveDownToolStripMenuItem1.Name = "moveDownToolStripMenuItem1";
            resources.ApplyResources(this.moveDownToolStripMenuItem1, "moveDownToolStripMenuItem1");
            this.moveDownToolStripMenuItem1.Click += new System.EventHandler(this.bnDown_Click);
            // 
            // hideShowToolStripMenuItem
            // 
            this.hideShowToolStripMenuItem.Name = "hideShowToolStripMenuItem";
            resources.ApplyResources(this.hideShowToolStripMenuItem, "hideShowToolStripMenuItem");
            this.hideShowToolStripMenuItem.Click += new System.EventHandler(this.showHideToolStripMenuItem_Click);
            // 
            // maskToolStripMenuItem
            // 
            this.maskToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showHideMasksToolStripMenuItem,
            this.fillAllToolStripMenuItem,
            this.clearAllToolStripMenuItem,
            this.loadToolStripMenuItem,
            this.MaskExport,
            this.copyMaskFromToolStripMenuItem});
            this.maskToolStripMenuItem.Name = "maskToolStripMenuItem";
            resources.ApplyResources(this.maskToolStripMenuItem, "maskToolStripMenuItem");
            this.maskToolStripMenuItem.DropDownOpened += new System.EventHandler(this.layerToolStripMenuItem_Click);
            // 
            // showHideMasksToolStripMenuItem
            // 
            this.showHideMasksToolStripMenuItem.Name = "showHideMasksToolStripMenuItem";
            resources.ApplyResources(this.showHideMasksToolStripMenuItem, "showHideMasksToolStripMenuItem");
            this.showHideMasksToolStripMenuItem.Click += new System.EventHandler(this.bnMaskVisible_Click);
            // 
            // fillAllToolStripMenuItem
            // 
            this.fillAllToolStripMenuItem.Name = "fillAllToolStripMenuItem";
            resources.ApplyResources(this.fillAllToolStripMenuItem, "fillAllToolStripMenuItem");
            this.fillAllToolStripMenuItem.Click += new System.EventHandler(this.bnFillMask_Click);
            // 
            // clearAllToolStripMenuItem
            // 
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            resources.ApplyResources(this.clearAllToolStripMenuItem, "clearAllToolStripMenuItem");
            this.clearAllToolStripMenuItem.Click += new System.EventHandler(this.bnClearMask_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            resources.ApplyResources(this.loadToolStripMenuItem, "loadToolStripMenuItem");
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.bnMask_Click);
            // 
            // MaskExport
            // 
            this.MaskExport.Name = "MaskExport";
            resources.ApplyResources(this.MaskExport, "MaskExport");
            this.MaskExport.Click += new System.EventHandler(this.MaskExport_Click);
            // 
            // copyMaskFromToolStripMenuItem
            // 
            this.copyMaskFromToolStripMenuItem.Name = "copyMaskFromToolStripMenuItem";
            resources.ApplyResources(this.copyMaskFromToolStripMenuItem, "copyMaskFromToolStripMenuItem");
            // 
            // webToolStripMenuItem
            // 
            this.webToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateFiltersToolStripMenuItem});
            this.webToolStripMenuItem.Name = "webToolStripMenuItem";
            resources.ApplyResources(this.webToolStripMenuItem, "webToolStripMenuItem");
            // 
            // updateFiltersToolStripMenuItem
            // 
            this.updateFiltersToolStripMenuItem.Name = "updateFiltersToolStripMenuItem";
            resources.ApplyResources(this.updateFiltersToolStripMenuItem, "updateFiltersToolStripMenuItem");
            this.updateFiltersToolStripMenuItem.Click += new System.EventHandler(this.updateFiltersToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.samplesToolStripMenuItem,
            this.licenseToolStripMenuItem,
            this.pRegistration,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            resources.ApplyResources(this.contentsToolStripMenuItem, "contentsToolStripMenuItem");
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // samplesToolStripMenuItem
            // 
            this.samplesToolStripMenuItem.Name = "samplesToolStripMenuItem";
            resources.ApplyResources(this.samplesToolStripMenuItem, "samplesToolStripMenuItem");
            this.samplesToolStripMenuItem.Click += new System.EventHandler(this.samplesToolStripMenuItem_Click);
            // 
            // licenseToolStripMenuItem
            // 
            this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
            resources.ApplyResources(this.licenseToolStripMenuItem, "licenseToolStripMenuItem");
            this.licenseToolStripMenuItem.Click += new System.EventHandler(this.licenseToolStripMenuItem_Click);
            // 
            // pRegistration
            // 
            this.pRegistration.Name = "pRegistration";
            resources.ApplyResources(this.pRegistration, "pRegistration");
            this.pRegistration.Click += new System.EventHandler(this.pRegistration_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // MainTool
            // 
            this.MainTool.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.MainTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bnNew,
            this.bnOpen,
            this.bnSave,
            this.bnExport,
            this.toolStripSeparator1,
            this.bnLoadPic,
            this.toolStripSeparator2,
            this.bnUndo,
            this.bnRedo,
            this.toolStripSeparator8,
            this.bnBrush,
            this.bnEraser,
            this.bnBrushSet,
            this.toolStripSeparator4,
            this.bnMaskVisible,
            this.fastMask,
            this.bnFillMask,
            this.bnClearMask,
            this.toolStripSeparator3,
            this.cbZoom,
            this.bnZoomMin,
            this.bnZoomMax,
            this.bnZoomAll});
            resources.ApplyResources(this.MainTool, "MainTool");
            this.MainTool.Name = "MainTool";
            // 
            // bnNew
            // 
            this.bnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnNew, "bnNew");
            this.bnNew.Name = "bnNew";
            this.bnNew.Click += new System.EventHandler(this.bnNew_Click);
            // 
            // bnOpen
            // 
            this.bnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnOpen, "bnOpen");
            this.bnOpen.Name = "bnOpen";
            this.bnOpen.Click += new System.EventHandler(this.bnOpen_Click);
            // 
            // bnSave
            // 
            this.bnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnSave, "bnSave");
            this.bnSave.Name = "bnSave";
            this.bnSave.Click += new System.EventHandler(this.bnSave_Click);
            // 
            // bnExport
            // 
            this.bnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bnExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bn1ToExe,
            this.bn1ToScr,
            this.bn1ToSwf,
            this.bn1ToGif,
            this.bn1ToImg});
            resources.ApplyResources(this.bnExport, "bnExport");
            this.bnExport.Name = "bnExport";
            // 
            // bn1ToExe
            // 
            resources.ApplyResources(this.bn1ToExe, "bn1ToExe");
            this.bn1ToExe.Name = "bn1ToExe";
            this.bn1ToExe.Click += new System.EventHandler(this.bnToExe_Click);
            // 
            // bn1ToScr
            // 
            resources.ApplyResources(this.bn1ToScr, "bn1ToScr");
            this.bn1ToScr.Name = "bn1ToScr";
            this.bn1ToScr.Click += new System.EventHandler(this.bnToScr_Click);
            // 
            // bn1ToSwf
            // 
            resources.ApplyResources(this.bn1ToSwf, "bn1ToSwf");
            this.bn1ToSwf.Name = "bn1ToSwf";
            this.bn1ToSwf.Click += new System.EventHandler(this.bnToSwf_Click);
            // 
            // bn1ToGif
            // 
            resources.ApplyResources(this.bn1ToGif, "bn1ToGif");
            this.bn1ToGif.Name = "bn1ToGif";
            this.bn1ToGif.Click += new System.EventHandler(this.bnToGif_Click);
            // 
            // bn1ToImg
            // 
            resources.ApplyResources(this.bn1ToImg, "bn1ToImg");
            this.bn1ToImg.Name = "bn1ToImg";
            this.bn1ToImg.Click += new System.EventHandler(this.bnToImg_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // bnLoadPic
            // 
            this.bnLoadPic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnLoadPic, "bnLoadPic");
            this.bnLoadPic.Name = "bnLoadPic";
            this.bnLoadPic.Click += new System.EventHandler(this.bnLoadPic_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // bnUndo
            // 
            this.bnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnUndo, "bnUndo");
            this.bnUndo.Name = "bnUndo";
            this.bnUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // bnRedo
            // 
            this.bnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnRedo, "bnRedo");
            this.bnRedo.Name = "bnRedo";
            this.bnRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // bnBrush
            // 
            this.bnBrush.Checked = true;
            this.bnBrush.CheckOnClick = true;
            this.bnBrush.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bnBrush.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnBrush, "bnBrush");
            this.bnBrush.Name = "bnBrush";
            this.bnBrush.Click += new System.EventHandler(this.bnBrush_Click);
            // 
            // bnEraser
            // 
            this.bnEraser.CheckOnClick = true;
            this.bnEraser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnEraser, "bnEraser");
            this.bnEraser.Name = "bnEraser";
            this.bnEraser.Click += new System.EventHandler(this.bnEraser_Click);
            // 
            // bnBrushSet
            // 
            this.bnBrushSet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnBrushSet, "bnBrushSet");
            this.bnBrushSet.Name = "bnBrushSet";
            this.bnBrushSet.Click += new System.EventHandler(this.bnBrushSet_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // bnMaskVisible
            // 
            this.bnMaskVisible.Checked = true;
            this.bnMaskVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bnMaskVisible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnMaskVisible, "bnMaskVisible");
            this.bnMaskVisible.Name = "bnMaskVisible";
            this.bnMaskVisible.Click += new System.EventHandler(this.bnMaskVisible_Click);
            // 
            // fastMask
            // 
            this.fastMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.fastMask, "fastMask");
            this.fastMask.Name = "fastMask";
            this.fastMask.ButtonClick += new System.EventHandler(this.bnMask_Click);
            // 
            // bnFillMask
            // 
            this.bnFillMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnFillMask, "bnFillMask");
            this.bnFillMask.Name = "bnFillMask";
            this.bnFillMask.Click += new System.EventHandler(this.bnFillMask_Click);
            // 
            // bnClearMask
            // 
            this.bnClearMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnClearMask, "bnClearMask");
            this.bnClearMask.Name = "bnClearMask";
            this.bnClearMask.Click += new System.EventHandler(this.bnClearMask_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // cbZoom
            // 
            this.cbZoom.DropDownHeight = 150;
            this.cbZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZoom.DropDownWidth = 75;
            resources.ApplyResources(this.cbZoom, "cbZoom");
            this.cbZoom.Items.AddRange(new object[] {
            resources.GetString("cbZoom.Items"),
            resources.GetString("cbZoom.Items1"),
            resources.GetString("cbZoom.Items2"),
            resources.GetString("cbZoom.Items3"),
            resources.GetString("cbZoom.Items4"),
            resources.GetString("cbZoom.Items5"),
            resources.GetString("cbZoom.Items6"),
            resources.GetString("cbZoom.Items7"),
            resources.GetString("cbZoom.Items8"),
            resources.GetString("cbZoom.Items9"),
            resources.GetString("cbZoom.Items10"),
            resources.GetString("cbZoom.Items11"),
            resources.GetString("cbZoom.Items12")});
            this.cbZoom.Name = "cbZoom";
            this.cbZoom.MouseLeave += new System.EventHandler(this.cbZoom_MouseLeave);
            this.cbZoom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbZoom_KeyPress);
            this.cbZoom.SelectedIndexChanged += new System.EventHandler(this.cbZoom_SelectedIndexChanged);
            // 
            // bnZoomMin
            // 
            this.bnZoomMin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnZoomMin, "bnZoomMin");
            this.bnZoomMin.Name = "bnZoomMin";
            this.bnZoomMin.Click += new System.EventHandler(this.bnZoomMin_Click);
            // 
            // bnZoomMax
            // 
            this.bnZoomMax.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnZoomMax, "bnZoomMax");
            this.bnZoomMax.Name = "bnZoomMax";
            this.bnZoomMax.Click += new System.EventHandler(this.bnZoomMax_Click);
            // 
            // bnZoomAll
            // 
            this.bnZoomAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnZoomAll, "bnZoomAll");
            this.bnZoomAll.Name = "bnZoomAll";
            this.bnZoomAll.Click += new System.EventHandler(this.bnZoomAll_Click);
            // 
            // trToolPanel
            // 
            this.trToolPanel.Interval = 50;
            this.trToolPanel.Tick += new System.EventHandler(this.trToolPanel_Tick);
            // 
            // plTools
            // 
            this.plTools.Controls.Add(this.plEditor);
            this.plTools.Controls.Add(this.plLayer);
            this.plTools.Controls.Add(this.tsLayers);
            this.plTools.Controls.Add(this.lbLayers);
            this.plTools.Controls.Add(this.plToolHide);
            resources.ApplyResources(this.plTools, "plTools");
            this.plTools.Name = "plTools";
            // 
            // plEditor
            // 
            resources.ApplyResources(this.plEditor, "plEditor");
            this.plEditor.Name = "plEditor";
            // 
            // plLayer
            // 
            this.plLayer.Controls.Add(this.tbLayerName);
            this.plLayer.Controls.Add(this.llLayerName);
            this.plLayer.Controls.Add(this.llLayerType);
            this.plLayer.Controls.Add(this.llLType);
            resources.ApplyResources(this.plLayer, "plLayer");
            this.plLayer.Name = "plLayer";
            // 
            // tbLayerName
            // 
            this.tbLayerName.AcceptsReturn = true;
            this.tbLayerName.AcceptsTab = true;
            resources.ApplyResources(this.tbLayerName, "tbLayerName");
            this.tbLayerName.Name = "tbLayerName";
            this.tbLayerName.ShortcutsEnabled = false;
            this.tbLayerName.TextChanged += new System.EventHandler(this.tbLayerName_TextChanged);
            // 
            // llLayerName
            // 
            resources.ApplyResources(this.llLayerName, "llLayerName");
            this.llLayerName.Name = "llLayerName";
            // 
            // llLayerType
            // 
            resources.ApplyResources(this.llLayerType, "llLayerType");
            this.llLayerType.Name = "llLayerType";
            // 
            // llLType
            // 
            resources.ApplyResources(this.llLType, "llLType");
            this.llLType.Name = "llLType";
            // 
            // tsLayers
            // 
            this.tsLayers.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsLayers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bnDelLayer,
            this.bnAddLayer,
            this.toolStripSeparator5,
            this.bnDown,
            this.bnUp,
            this.toolStripSeparator6});
            resources.ApplyResources(this.tsLayers, "tsLayers");
            this.tsLayers.Name = "tsLayers";
            // 
            // bnDelLayer
            // 
            this.bnDelLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnDelLayer, "bnDelLayer");
            this.bnDelLayer.Name = "bnDelLayer";
            this.bnDelLayer.Click += new System.EventHandler(this.bnDelLayer_Click);
            // 
            // bnAddLayer
            // 
            this.bnAddLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnAddLayer, "bnAddLayer");
            this.bnAddLayer.Name = "bnAddLayer";
            this.bnAddLayer.Click += new System.EventHandler(this.bnAddLayer_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // bnDown
            // 
            this.bnDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnDown, "bnDown");
            this.bnDown.Name = "bnDown";
            this.bnDown.Click += new System.EventHandler(this.bnDown_Click);
            // 
            // bnUp
            // 
            this.bnUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bnUp, "bnUp");
            this.bnUp.Name = "bnUp";
            this.bnUp.Click += new System.EventHandler(this.bnUp_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // lbLayers
            // 
            this.lbLayers.AllowDrop = true;
            this.lbLayers.ContextMenuStrip = this.ppLayer;
            resources.ApplyResources(this.lbLayers, "lbLayers");
            this.lbLayers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbLayers.DropIndex = 1;
            this.lbLayers.EyeImage = ((System.Drawing.Image)(resources.GetObject("lbLayers.EyeImage")));
            this.lbLayers.FormattingEnabled = true;
            this.lbLayers.LayerImage = ((System.Drawing.Image)(resources.GetObject("lbLayers.LayerImage")));
            this.lbLayers.Name = "lbLayers";
            this.lbLayers.DragEnter += new System.Windows.Forms.DragEventHandler(this.lbLayers_DragEnter);
            this.lbLayers.DragDrop += new System.Windows.Forms.DragEventHandler(this.lbLayers_DragDrop);
            this.lbLayers.SelectedIndexChanged += new System.EventHandler(this.lbLayers_SelectedIndexChanged);
            this.lbLayers.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbLayers_MouseUp);
            this.lbLayers.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbLayers_MouseMove);
            this.lbLayers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbLayers_MouseDown);
            this.lbLayers.ItemVisbleChanged += new System.EventHandler<ctrls.VisibleEventArgs>(this.lbLayers_ItemVisbleChanged);
            this.lbLayers.SelectedValueChanged += new System.EventHandler(this.lbLayers_SelectedValueChanged);
            this.lbLayers.DragOver += new System.Windows.Forms.DragEventHandler(this.lbLayers_DragOver);
            // 
            // ppLayer
            // 
            this.ppLayer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addBeforeToolStripMenuItem,
            this.addAfterToolStripMenuItem,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.showHideToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.copyMaskToolStripMenuItem});
            this.ppLayer.Name = "ppLayer";
            resources.ApplyResources(this.ppLayer, "ppLayer");
            this.ppLayer.Opening += new System.ComponentModel.CancelEventHandler(this.ppLayer_Opening);
            // 
            // addBeforeToolStripMenuItem
            // 
            resources.ApplyResources(this.addBeforeToolStripMenuItem, "addBeforeToolStripMenuItem");
            this.addBeforeToolStripMenuItem.Name = "addBeforeToolStripMenuItem";
            this.addBeforeToolStripMenuItem.Click += new System.EventHandler(this.addBeforeToolStripMenuItem_Click);
            // 
            // addAfterToolStripMenuItem
            // 
            resources.ApplyResources(this.addAfterToolStripMenuItem, "addAfterToolStripMenuItem");
            this.addAfterToolStripMenuItem.Name = "addAfterToolStripMenuItem";
            this.addAfterToolStripMenuItem.Click += new System.EventHandler(this.addAfterToolStripMenuItem_Click);
            // 
            // moveUpToolStripMenuItem
            // 
            resources.ApplyResources(this.moveUpToolStripMenuItem, "moveUpToolStripMenuItem");
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.bnUp_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            resources.ApplyResources(this.moveDownToolStripMenuItem, "moveDownToolStripMenuItem");
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.bnDown_Click);
            // 
            // showHideToolStripMenuItem
            // 
            resources.ApplyResources(this.showHideToolStripMenuItem, "showHideToolStripMenuItem");
            this.showHideToolStripMenuItem.Name = "showHideToolStripMenuItem";
            this.showHideToolStripMenuItem.Click += new System.EventHandler(this.showHideToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.bnDelLayer_Click);
            // 
            // copyMaskToolStripMenuItem
            // 
            this.copyMaskToolStripMenuItem.Name = "copyMaskToolStripMenuItem";
            resources.ApplyResources(this.copyMaskToolStripMenuItem, "copyMaskToolStripMenuItem");
            // 
            // plToolHide
            // 
            resources.ApplyResources(this.plToolHide, "plToolHide");
            this.plToolHide.Name = "plToolHide";
            this.plToolHide.MouseLeave += new System.EventHandler(this.plToolHide_MouseLeave);
            this.plToolHide.Click += new System.EventHandler(this.plToolHide_Click);
            this.plToolHide.MouseEnter += new System.EventHandler(this.plToolHide_MouseEnter);
            // 
            // ilToolPanel
            // 
            this.ilToolPanel.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilToolPanel.ImageStream")));
            this.ilToolPanel.TransparentColor = System.Drawing.Color.Transparent;
            this.ilToolPanel.Images.SetKeyName(0, "bar.png");
            this.ilToolPanel.Images.SetKeyName(1, "bar_light.png");
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "layer.png");
            // 
            // plView
            // 
            this.plView.AllowDrop = true;
            this.plView.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.plView, "plView");
            this.plView.MouseOver = false;
            this.plView.Name = "plView";
            this.plView.DragDrop += new System.Windows.Forms.DragEventHandler(this.plView_DragDrop);
            this.plView.DragEnter += new System.Windows.Forms.DragEventHandler(this.plView_DragEnter);
            this.plView.Resize += new System.EventHandler(this.plView_Resize);
            // 
            // bnImageOpenHelper
            // 
            resources.ApplyResources(this.bnImageOpenHelper, "bnImageOpenHelper");
            this.bnImageOpenHelper.Name = "bnImageOpenHelper";
            this.bnImageOpenHelper.Tag = "1";
            this.bnImageOpenHelper.UseVisualStyleBackColor = false;
            this.bnImageOpenHelper.Click += new System.EventHandler(this.bnAddLayer_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bnImageOpenHelper);
            this.Controls.Add(this.plView);
            this.Controls.Add(this.plTools);
            this.Controls.Add(this.MainTool);
            this.Controls.Add(this.MainMenu);
            this.KeyPreview = true;
            this.MainMenuStrip = this.MainMenu;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.MainTool.ResumeLayout(false);
            this.MainTool.PerformLayout();
            this.plTools.ResumeLayout(false);
            this.plTools.PerformLayout();
            this.plLayer.ResumeLayout(false);
            this.plLayer.PerformLayout();
            this.tsLayers.ResumeLayout(false);
            this.tsLayers.PerformLayout();
            this.ppLayer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ImageList ilImages;
        private System.Windows.Forms.Label llLayerName;
        private System.Windows.Forms.TextBox tbLayerName;
        private System.Windows.Forms.ToolStripButton bnNew;
        private System.Windows.Forms.ToolStripButton bnOpen;
        private System.Windows.Forms.ToolStripButton bnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton bnBrush;
        private System.Windows.Forms.ToolStripButton bnEraser;
        private System.Windows.Forms.ToolStripButton bnMaskVisible;
        private System.Windows.Forms.ToolStripButton bnBrushSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Panel plLayer;
        private System.Windows.Forms.ContainerControl plEditor;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changePictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem brushSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStrip tsLayers;
        private System.Windows.Forms.ToolStripButton bnDelLayer;
        private System.Windows.Forms.ToolStripButton bnAddLayer;
        private ctrls.LayerList lbLayers;
        private System.Windows.Forms.ToolStripButton bnFillMask;
        private System.Windows.Forms.ToolStripButton bnClearMask;
        private System.Windows.Forms.Label llLType;
        private System.Windows.Forms.ToolStripMenuItem maskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fillAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton bnZoomMin;
        private System.Windows.Forms.ToolStripButton bnZoomMax;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bnToExe;
        private System.Windows.Forms.ToolStripMenuItem bnToScr;
        private System.Windows.Forms.ToolStripButton bnDown;
        private System.Windows.Forms.ToolStripButton bnUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ContextMenuStrip ppLayer;
        private System.Windows.Forms.ToolStripMenuItem addBeforeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addAfterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton bnZoomAll;
        private System.Windows.Forms.ToolStripMenuItem workPanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem hideShowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHideMasksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem samplesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomNormalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMaskFromToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MaskExport;
        private System.Windows.Forms.ToolStripMenuItem bnToSwf;
        private System.Windows.Forms.ToolStripComboBox cbZoom;
        private System.Windows.Forms.MenuStrip MainMenu;
        private System.Windows.Forms.ToolStrip MainTool;
        private System.Windows.Forms.Timer trToolPanel;
        private System.Windows.Forms.Panel plTools;
        private System.Windows.Forms.Panel plToolHide;
        private System.Windows.Forms.ImageList ilToolPanel;
        private System.Windows.Forms.ToolStripButton bnLoadPic;
        private System.Windows.Forms.ToolStripMenuItem webToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateFiltersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startupdialogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bnToImg;
        private System.Windows.Forms.ToolStripSplitButton fastMask;
        private System.Windows.Forms.ToolStripDropDownButton bnExport;
        private System.Windows.Forms.ToolStripMenuItem bn1ToExe;
        private System.Windows.Forms.ToolStripMenuItem bn1ToScr;
        private System.Windows.Forms.ToolStripMenuItem bn1ToSwf;
        private System.Windows.Forms.ToolStripMenuItem bn1ToImg;
        private System.Windows.Forms.Label llLayerType;
        private System.Windows.Forms.ToolStripMenuItem bnToGif;
        private System.Windows.Forms.ToolStripMenuItem pRegistration;
        private System.Windows.Forms.ToolStripMenuItem bn1ToGif;
        private ctrls.viewpanel plView;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsbUndo;
        private System.Windows.Forms.ToolStripMenuItem tsbRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem sceneToolStripMenuItem;
        private System.Windows.Forms.Button bnImageOpenHelper;
        private System.Windows.Forms.ToolStripButton bnUndo;
        private System.Windows.Forms.ToolStripButton bnRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
    }
}

#pragma warning restore 1591
