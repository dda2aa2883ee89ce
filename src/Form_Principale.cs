/*
 * Runs a small backup-and-restore window for a web folder and a database folder, using an external
 * archiver whose path is passed to the constructor. On load it shows the main menu, and if the
 * first command-line argument is BACKUP or RESTORE it starts that action at once. A backup zips
 * each folder into its own temporary archive beside the chosen file, wraps both into the chosen
 * file, then deletes the two temporary archives. A restore unpacks the chosen file into the temp
 * folder, offers the parts it finds, and unpacks each chosen part over its folder. The fields
 * strNomFichier, strNomFichierSeul and strConclusion carry file names and collected error text
 * between these steps.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.ServiceProcess;

namespace BrameTix
{
    public partial class Form_Principale : Form
    {
        /// <summary>
        /// Full path picked in the last save or open dialog; it is set even when the dialog is
        /// cancelled.
        /// </summary>
        String strNomFichier;
        /// <summary>
        /// File name of strNomFichier without its folder; used to find the inner archives unpacked
        /// into the temp folder.
        /// </summary>
        String strNomFichierSeul;
        /// <summary>
        /// Stays null while no step has reported an error, so null at the end means success; each
        /// error message is appended with "\n\r" after it.
        /// </summary>
        String strConclusion = null;
        String chemin7za;

        /// <summary>
        /// Sauvegarde and Restauration tell btnOK_Click which action the OK button should run.
        /// </summary>
        private enum Etat { Rien, Sauvegarde, Restauration }
        Etat etatActuel = Etat.Rien;

        /// <summary>
        /// Full height, which shows the buttons and checkboxes placed at y=63 and y=40.
        /// </summary>
        Size tailleNormale = new Size(518, 162);
        /// <summary>
        /// Short height that leaves room only for the instruction label, hiding the controls below
        /// it while an action runs.
        /// </summary>
        Size tailleInfo = new System.Drawing.Size(518, 67);

        public Form_Principale(String chemin7za)
        {
            this.chemin7za = chemin7za;
            InitializeComponent();
        }

        private void Form_Principale_Load(object sender, EventArgs e)
        {
            // Shows the form before InitialiserMenuPrincipal, which may start an action with
            // dialogs straight away, so the window is already visible behind them.
            this.Show();
            InitialiserMenuPrincipal();
        }

        private String Parametre()
        {
            // Index 0 holds the program path, so a length above 1 means at least one real argument
            // was given.
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                // Upper-cased so that "restore" or "Backup" match the cases tested by callers;
                // only the first argument is read.
                return Environment.GetCommandLineArgs()[1].ToUpper();
            }
            else
            {
                return null;
            }
        }

        private void InitialiserMenuPrincipal()
        {
            // Active les boutons servant à sélectionner l'Action à effectuer. Désactive tous les autres
            btnOK.Visible = false;
            btnAnnuler.Visible = false;
            chkSQL.Visible = false;
            chkApache.Visible = false;

            // Resets the state so that a later OK click does not rerun an earlier restore.
            etatActuel = Etat.Rien;
            btn_Sauvegarder.Enabled = true;
            btn_Sauvegarder.Visible = true;
            btn_Restaurer.Enabled = true;
            btn_Restaurer.Visible = true;
            this.Size = tailleNormale;
            lblInstructions.Text = "Que voulez-vous faire ?";

            // Affiche le formulaire avant de lancer l'action soit par paramètres, soit par ouverture du menu
            this.Refresh();
            // null means no argument was given, so the menu simply waits for a click; any other
            // unknown word shows the usage text and closes the form.
            switch (Parametre())
            {
                case "RESTORE":
                    this.Refresh();
                    Restaurer();
                    break;
                case "BACKUP":
                    this.Refresh();
                    Sauvegarder();
                    break;
                case null:
                    break;
                default:
                    MessageBox.Show("Paramètres de la ligne de commande : RESTORE ou BACKUP\r\nExemple : BrameTix RESTORE");
                    this.Close();
                    break;
            }
        }

        bool ChoisirFichierSauvegarde()
        {
            // Choix du fichier à Sauvegarder
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Choix du fichier dans lequel effectuer la sauvegarde";
            saveFileDialog.AddExtension = true;

            // Default name is built from the current time as yyyyMMdd-HHmmss, so two backups taken
            // in different seconds never share a default name.
            saveFileDialog.FileName = "Sauvegarde TORBETEC "
                                + System.DateTime.Now.Year.ToString("0000") + System.DateTime.Now.Month.ToString("00") + System.DateTime.Now.Day.ToString("00") + "-"
                                + System.DateTime.Now.Hour.ToString("00") + System.DateTime.Now.Minute.ToString("00") + System.DateTime.Now.Second.ToString("00")
                                + ".lmbzip";
            saveFileDialog.DefaultExt = "lmbzip";
            saveFileDialog.Filter = "Sauvegardes TORBETEC|*.lmbzip";
            saveFileDialog.OverwritePrompt = true;

            DialogResult result = saveFileDialog.ShowDialog();
            // Read before the result check, so strNomFichier changes even when the dialog is
            // cancelled.
            strNomFichier = saveFileDialog.FileName;

            if (result != DialogResult.OK)
            {
                return false;
            }
            return true;
        }

        bool ChoisirFichierRestauration()
        {
            // Choix du fichier à Restaurer
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Choix du fichier à restaurer";
            openFileDialog.FileName = "*.lmbzip";
            openFileDialog.DefaultExt = "lmbzip";
            openFileDialog.Filter = "Sauvegardes TORBETEC|*.lmbzip";

            DialogResult result = openFileDialog.ShowDialog();
            strNomFichier = openFileDialog.FileName;

            if (result != DialogResult.OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Swaps the two action buttons for the OK/Cancel pair and the part checkboxes, at full
        /// height.
        /// </summary>
        void InitialiserMenuSecondaire()
        {
            btn_Restaurer.Visible = false;
            btn_Sauvegarder.Visible = false;
            btnOK.Enabled = true;
            btnOK.Visible = true;
            btnAnnuler.Visible = true;
            chkApache.Visible = true;
            chkSQL.Visible = true;
            this.Size = tailleNormale;
        }

        /// <summary>
        /// First stage of a restore; RestaurerFichier performs the actual write once the parts to
        /// restore are known.
        /// </summary>
        void Restaurer()
        {
            this.Size = tailleInfo;
            this.Refresh();

            lblInstructions.Text = "Veuillez choisir le fichier à restaurer ...";
            lblInstructions.Refresh();

            // Choix du fichier à restaurer
            if (ChoisirFichierRestauration())
            {
                // Action si le fichier est choisi

                this.Size = tailleInfo;
                this.Refresh();
                // Analyse du fichier
                lblInstructions.Text = "Analyse du fichier de sauvegarde. Veuillez patienter ...";
                lblInstructions.Refresh();

                // Décompression du contenu en local
                Commande_DOS(chemin7za, " -tzip x -y \"" + strNomFichier + "\"  -o\"" + Environment.GetEnvironmentVariable("temp") + "\"");

                // Parcours du fichier pour vérifier les fichiers qu'il contient.

                bool apache = false,
                    sql = false;

                // Obtention du nom du fichier sans chemin
                int positionSlash = strNomFichier.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                // If the path holds no separator, LastIndexOf gives -1, positionSlash becomes 0
                // and the whole string is kept; for example "D:\B\x.lmbzip" gives "x.lmbzip".
                strNomFichierSeul = strNomFichier.Substring(positionSlash, strNomFichier.Length - positionSlash);

                // Vérification des fichiers contenus dans le dossier TEMP
                apache = File.Exists(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "php");
                // The unpacked outer file is expected to hold the two inner archives named after
                // itself plus "php" or "sql", for example "x.lmbzipphp", as written by
                // Sauvegarder.
                chkApache.Checked = apache;
                // A part missing from the file is left unchecked and disabled, so it cannot be
                // selected for restore.
                chkApache.Enabled = apache;
                sql = File.Exists(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "sql");
                chkSQL.Checked = sql;
                chkSQL.Enabled = sql;

                // Si le pseudo-fichier est bon, on continue
                if (chkSQL.Enabled || chkApache.Enabled)
                {
                    // Reaching this point means at least one part exists, so OK is allowed to run
                    // RestaurerFichier.
                    etatActuel = Etat.Restauration;
                    btnOK.Text = "Lancer la restauration";
                    lblInstructions.Text = "Que désirez-vous restaurer ?";

                    // Lance la restauration si le programme est lancé avec le paramètre. Sinon, offre le choix à l'utilisateur
                    if (Parametre() == "RESTORE") RestaurerFichier();
                    InitialiserMenuSecondaire();
                }
                else
                {
                    MessageBox.Show("Une erreur est survenue lors de l'ouverture du fichier de sauvegarde");
                    InitialiserMenuPrincipal();
                }
            }
            else
            {
                // When started by the RESTORE argument, cancelling the dialog closes the program
                // instead of returning to the menu.
                if (Parametre() != "RESTORE") InitialiserMenuPrincipal();
                else this.Close();
            }
        }

        private void btn_Restaurer_Click(object sender, EventArgs e)
        {
            Restaurer();
        }

        private void btn_Sauvegarder_Click(object sender, EventArgs e)
        {
            Sauvegarder();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (etatActuel == Etat.Sauvegarde)
            {
                Sauvegarder();
            }
            // Restauration is set by Restaurer only after at least one inner archive was found.
            if (etatActuel == Etat.Restauration)
            {
                RestaurerFichier();
            }
        }

        /// <summary>
        /// Removes the target folder and unpacks the matching inner archive from the temp folder
        /// into its parent folder; returns the archiver exit code.
        /// </summary>
        int RestaurerDossier(string dossierCible, string dossierParent, string extension)
        {

            try
            {
                // A failed delete is ignored, and extraction with -y then overwrites whatever is
                // left.
                if (Directory.Exists(dossierCible)) Directory.Delete(dossierCible, true);
            }
            catch
            {
            }

            // Unpacking into the parent recreates the target folder, because the backup stored it
            // under its own folder name.
            return Commande_DOS(chemin7za, " -tzip x -y \"" + Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + extension + "\"  -o" + dossierParent);

        }


        void RestaurerFichier()
        {
            // Restauration du fichier correspondant aux fichiers détectés.
            this.Size = tailleInfo;
            this.Refresh();

            if (chkApache.Checked)
            {
                // Restauration d'Apache
                lblInstructions.Text = "Restauration des programmes. Veuillez patienter ...";
                lblInstructions.Refresh();
                // Web files: their inner archive holds htdocs and is unpacked under C:/XAMPPLite/.
                int retour = RestaurerDossier("C:/XAMPPLite/htdocs", "C:/XAMPPLite/", "php"); 
                string erreur = TraiteErreur(retour);
                if (erreur != null) strConclusion += erreur + "\n\r";
            }
            if (chkSQL.Checked)
            {
                // Restauration des bases de données
                lblInstructions.Text = "Restauration des données. Veuillez patienter ...";
                lblInstructions.Refresh();
                // Database files: their inner archive holds data and is unpacked under
                // C:/XAMPPLite/mysql/.
                int retour = RestaurerDossier("C:/XAMPPLite/mysql/data/", "C:/XAMPPLite/mysql/", "sql");
                string erreur = TraiteErreur(retour);
                if (erreur != null) strConclusion += erreur + "\n\r";
            }
            // Only a run where every step mapped to null, with no error text collected, reports
            // success.
            if (strConclusion == null)
            {
                strConclusion = "La restauration de vos données s'est déroulée avec succès.";
                lblInstructions.Text = "Restauration réussie.";

            }
            // On détruit les fichiers temporaires
            if(File.Exists(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "php")) File.Delete(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "php");
            // Removes both unpacked inner archives from the temp folder whatever the outcome, then
            // reports and closes the form.
            if (File.Exists(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "sql")) File.Delete(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "sql");
            MessageBox.Show(strConclusion);
            this.Close();
        }

        void Sauvegarder()
        {
            // Sauvegarde
            this.Size = tailleInfo;
            this.Refresh();
            // Choix du fichier de Sauvegarde
            lblInstructions.Text = "Veuillez choisir le fichier dans lequel effectuer la sauvegarde ...";
            lblInstructions.Refresh();

            if (ChoisirFichierSauvegarde())
            {
                // Action si le fichier est choisi
                this.Size = tailleInfo;
                this.Refresh();
                string erreur;
                // 1 - Sauvegarde des données - Compression des bases MySQL
                lblInstructions.Text = "Sauvegarde des données. Veuillez patienter ...";
                lblInstructions.Refresh();

                // -r with the folder path stores the data folder under its own name in "<chosen
                // file>sql", next to the chosen file.
                int retour_7za = Commande_DOS(chemin7za, " a -tzip -r \"" + strNomFichier + "sql\" " + "C:/XAMPPLite/mysql/data");
                erreur = TraiteErreur(retour_7za);
                if (erreur != null) strConclusion += erreur + "\n\r";

                // 2 - Sauvegarde des programmes - Compression du dossier HTDOCS 
                lblInstructions.Text = "Sauvegarde des programmes. Veuillez patienter ...";
                lblInstructions.Refresh();
                retour_7za = Commande_DOS(chemin7za, " a -tzip -r \"" + strNomFichier + "php\" " + "C:/XAMPPLite/htdocs");
                erreur = TraiteErreur(retour_7za);
                if (erreur != null) strConclusion += erreur + "\n\r";

                // 3 - Pseudo-fichier de sauvegarde - Compression des deux premiers fichiers temporaires
                lblInstructions.Text = "Finalisation de la sauvegarde. Veuillez patienter ...";
                lblInstructions.Refresh();
                // Wraps the two temporary archives into the chosen file, which is what Restaurer
                // later unpacks.
                retour_7za = Commande_DOS(chemin7za, " a -tzip -r \"" + strNomFichier + "\" \"" + strNomFichier + "sql\" \"" + strNomFichier + "php\"");
                erreur = TraiteErreur(retour_7za);
                if (erreur != null) strConclusion += erreur + "\n\r";

                // 4 - Destruction des deux premiers fichiers temporaires
                if (File.Exists(strNomFichier + "sql")) File.Delete(strNomFichier + "sql");
                // Deleted even if an earlier step failed, so only the chosen file remains.
                if (File.Exists(strNomFichier + "php")) File.Delete(strNomFichier + "php");

                if (strConclusion == null)
                {
                    strConclusion = strNomFichier + "\n\r\n\rLa sauvegarde s'est déroulée avec succès";
                    lblInstructions.Text = "Sauvegarde réussie.";
                }
                MessageBox.Show(strConclusion);
                this.Close();
            } else {
                // When started by the BACKUP argument, cancelling the dialog closes the program.
                if (Parametre() != "BACKUP") InitialiserMenuPrincipal();
                else this.Close();
            }
        }

        // Fonction de lancement de la commande DOS avec les bons paramètres
        int Commande_DOS(String executable, String arguments)
        {
            // Echoes the full command line to the console before it runs.
            System.Console.WriteLine(executable + " " + arguments);
            Process OurProcess = new Process();
            OurProcess.EnableRaisingEvents = false;
            ProcessStartInfo info = new ProcessStartInfo(executable, arguments);
            // Hidden window; WaitForExit below blocks the UI thread until the archiver ends, which
            // is why callers refresh the label first.
            info.WindowStyle = ProcessWindowStyle.Hidden;
            OurProcess.StartInfo = info;
            OurProcess.Start();
            OurProcess.WaitForExit();
            // Exit code is read before Dispose, while the process object is still usable.
            int retour = OurProcess.ExitCode;
            OurProcess.Dispose();
            return retour;

        }

        // Fonction de traduction des codes d'erreurs
        String TraiteErreur(int numErreur)
        {
            System.Console.WriteLine("Erreur : " + numErreur);
            // Maps archiver exit codes to messages; 0 and any code not listed give null, which
            // callers count as no error.
            switch (numErreur)
            {
                case 0:
                    return null;
                case 1:
                    return "Certains fichiers n'ont pas été enregistrés";
                case 2:
                    return "Une erreur est survenue";
                case 7:
                    return "Erreur de la ligne de commande.";
                case 8:
                    return "La mémoire est insuffisante.";
                default:
                    return null;
            }
        }

        private void chkSQL_CheckedChanged(object sender, EventArgs e)
        {
            gestionBoutonOK();
        }

        private void chkApache_CheckedChanged(object sender, EventArgs e)
        {
            gestionBoutonOK();
        }

        private void gestionBoutonOK()
        {
            // OK stays usable only while at least one part is checked.
            if (!chkSQL.Checked && !chkApache.Checked)
            {
                btnOK.Enabled = false;
            }
            else
            {
                btnOK.Enabled = true;
            }  
        }

        private void btnAnnuler_Click(object sender, EventArgs e)
        {
            // On détruit les fichiers temporaires extraits par Restaurer
            if (File.Exists(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "php")) File.Delete(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "php");
            // Removes the inner archives a restore left in the temp folder before going back to
            // the main menu.
            if (File.Exists(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "sql")) File.Delete(Environment.GetEnvironmentVariable("temp") + "\\" + strNomFichierSeul + "sql");
            InitialiserMenuPrincipal();
        }
    }
}
