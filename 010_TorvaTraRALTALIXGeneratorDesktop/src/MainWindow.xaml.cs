/*
 * Hosts the generator's pages in a frame and leads the user from the license page to the generator
 * page. On start it loads any stored authentication key file, reads the configuration and shows
 * the license page; when no valid key was loaded, the Next click first asks to register a key file
 * and runs the registration before it navigates. Several handlers are chained on one Click event
 * in a set order, and a handler that sets Handled stops the ones after it. The authentication
 * manager is static and shared, and the window title is rebuilt from its edition after each
 * refresh.
 */
using TorvaTra.RALTALIX.Generator.Core;
using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using TorvaTra.RALTALIX.Generator.Desktop.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;

namespace TorvaTra.RALTALIX.Generator.Desktop
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The application root directory is the base both for the authentication manager and for
        /// the help file path.
        /// </summary>
        private static readonly String _rootDirectory = AssemblyMng.RootDirectory;
        /// <summary>
        /// Shared by every instance of this window and created once from the root directory.
        /// </summary>
        private static readonly AuthenticationFileMng _authenticationMng = new AuthenticationFileMng(_rootDirectory);

        private static readonly String _displayTitleBase = Properties.Resources.DefaultWindowTitle;
        private static readonly String _version = AssemblyMng.Version;

        /// <summary>
        /// Read in the constructor and passed to both pages; the help handler reads it too.
        /// </summary>
        private GeneratorConfig _config;

        /// <summary>
        /// メイン画面
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();

            try
            {
                // Stays true when no key file exists or the stored one fails to authenticate,
                // which adds the registration steps to the Next button.
                Boolean isNext = true;
                if (_authenticationMng.HasKeyFile())
                {
                    try
                    {
                        // 認証ファイルが設定されている場合、読み込んで情報の更新を行う。
                        _authenticationMng.Refresh();

                        // 認証されている場合は、次画面に進む。
                        isNext = false;
                    }
                    catch (GeneratorAuthenticateException)
                    {
                        // A corrupted key file is reported but does not stop start-up: the window
                        // still opens and the user is led to register a new file.
                        MessageBox.Show(Properties.Resources.MsgErrorKeyFileCorrupted, Properties.Resources.TitleBarErrorMessage,
                                           MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    catch
                    {
                        // Any other failure goes on to the outer handlers, which show it and close
                        // the window.
                        throw;
                    }
                }

                // Called after Refresh so the title shows the edition of the key file just loaded.
                this.RefreshWindowTitle();
                _config = GeneratorConfig.ReadConfig();

                LicenseAgreement license = new LicenseAgreement(_config);
                license.BtnCancel.Click += RoutedEventHandler_Close;
                if (isNext)
                {
                    // Handlers on one element run in the order they were added, and WPF skips
                    // later ones once Handled is true, so a declined prompt or a failed
                    // registration keeps the page from advancing.
                    license.BtnNext.Click += RoutedEventHandler_InstallAuthFileMsg;
                    license.BtnNext.Click += RoutedEventHandler_InstallAuthFile;
                }
                // Added last so it runs after the registration steps whenever those were added.
                license.BtnNext.Click += RoutedEventHandler_Next;

                this.frame.Navigate(license);
            }
            catch (GeneratorConfigException ex)
            {
                // A configuration error is shown with its own message, and the window closes
                // without rethrowing.
                MessageBox.Show(ex.Message, Properties.Resources.TitleBarErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.MsgErrorUnexpected + "\r\n" + ex.Message, Properties.Resources.TitleBarErrorMessage,
                               MessageBoxButton.OK, MessageBoxImage.Error);
                this.Close();
                // Unlike the configuration case, an unexpected error is rethrown after the window
                // closes.
                throw;
            }
        }

        /// <summary>
        /// 認証情報に応じて、ウィンドウタイトルを設定する。
        /// </summary>
        private void RefreshWindowTitle()
        {
            String title = _displayTitleBase;
            String edition = _authenticationMng.Edition;
            // For example, edition "Pro", base "Gen" and version "1.2" give "[Pro] Gen    Ver.
            // 1.2"; with no edition the bracket part is left out.
            if (!string.IsNullOrEmpty(edition))
            {
                title = "[" + edition + "] " + title;
            }
            this.Title = title + "    Ver. " + _version;
        }

        /// <summary>
        /// 次画面に移動する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RoutedEventHandler_Next(object sender, RoutedEventArgs e)
        {
            GeneratorEntry entry;
            try
            {
                entry = new GeneratorEntry();
                entry.SetControl(_config);
                entry.SetAuthenticationFileDisplayInfo(_authenticationMng);
                // Registration runs before the refresh lambda, so a canceled or failed
                // registration sets Handled and leaves the displayed key file info unchanged.
                entry.BtnUpdateAuthFile.Click += RoutedEventHandler_InstallAuthFile;
                entry.BtnUpdateAuthFile.Click += (afSender, afEventArgs) =>
                {
                    entry.SetAuthenticationFileDisplayInfo(_authenticationMng);
                };
                entry.BtnGenerate.Click += async (geSender, geEventArgs) =>
                {
                    var parameter = entry.GetGeneratorParameter();
                    // The key file path is read at click time, so a file registered on this page
                    // is used by later generations.
                    parameter.KeyFile = _authenticationMng.KeyFile;
                    await entry.Generate(parameter, _config).ConfigureAwait(false);
                };
                entry.BtnHelp.Click += RoutedEventHandler_ShowHelp;
                entry.BtnClose.Click += RoutedEventHandler_Close;

                this.frame.Navigate(entry);
            }
            catch (Exception ex)
            {
                // A failed navigation only shows the message, and the window stays on the current
                // page.
                MessageBox.Show(Properties.Resources.MsgErrorUnexpected + "\r\n" + ex.Message, Properties.Resources.TitleBarErrorMessage,
                               MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// 認証ファイル登録処理 事前メッセージ表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RoutedEventHandler_InstallAuthFileMsg(object sender, RoutedEventArgs e)
        {
            var result = MessageBox.Show(Properties.Resources.MsgInfoStartInstallAuthenticationFile,
                                         Properties.Resources.TitleStartInstallAuthenticationFile,
                                         MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.Yes);
            // Any answer other than Yes sets Handled, so the registration and navigation handlers
            // after this one do not run.
            if (result != MessageBoxResult.Yes)
            {
                e.Handled = true;
                return;
            }

            return;
        }


        /// <summary>
        /// 認証ファイル登録処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RoutedEventHandler_InstallAuthFile(object sender, RoutedEventArgs e)
        {
            String authFile;

            // Canceling the file dialog stops the remaining handlers the same way.
            if (!this.ShowSelectAuthFileDialog(out authFile))
            {
                e.Handled = true;
                return;
            }

            try
            {
                // The token is shared between the background install and the close handler below,
                // which is where it gets canceled.
                using (var tokenSource = new CancellationTokenSource())
                {
                    var token = tokenSource.Token;
                    // The install runs on a background thread that the progress window starts when
                    // it loads.
                    var progress = new ProgressWindow(() =>
                    {
                        _authenticationMng.InstallAuthenticationFile(authFile, token);
                    }, token);
                    progress.Owner = this;
                    progress.ShowActivated = true;
                    progress.Title = Properties.Resources.TitleInstallAuthenticationFile;
                    progress.InitializeDescriptionText = Properties.Resources.DescriptionInstallAuthFileProgress;
                    progress.SuccessDescriptionText = Properties.Resources.DescriptionInstallAuthFileFinished;

                    // The window cannot close until IsCompleted is set: the first close attempt
                    // while work is running requests cancellation and shows a canceling message,
                    // and later attempts are refused.
                    progress.Closing += (closeSender, closeEventArgs) =>
                    {
                        if (progress.IsCompleted)
                        {
                            return;
                        }

                        if (!token.IsCancellationRequested)
                        {
                            tokenSource.Cancel();
                            progress.DescriptionProgress.Text = Properties.Resources.MsgInfoBeingCanceled;
                        }

                        closeEventArgs.Cancel = true;
                    };

                    // Blocks until the progress window closes, either after the user confirms a
                    // finished install or after cancellation completes.
                    progress.ShowDialog();

                    // A failed or canceled install sets Handled so later Click handlers are
                    // skipped; on success the manager reloads the new file and the title is
                    // rebuilt.
                    if (progress.IsFailed || progress.IsCanceled)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        _authenticationMng.Refresh();
                        this.RefreshWindowTitle();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.MsgErrorUnexpected + "\r\n" + ex.Message, Properties.Resources.TitleBarErrorMessage,
                               MessageBoxButton.OK);
                // An exception here also stops the later handlers, so the page does not advance.
                e.Handled = true;
            }
        }

        /// <summary>
        /// 認証ファイル選択ダイアログ
        /// </summary>
        /// <param name="authFile">認証ファイルパス</param>
        /// <returns></returns>
        private Boolean ShowSelectAuthFileDialog(out String authFile)
        {
            // Set first because an out parameter must be assigned on every return path.
            authFile = null;

            OpenFileDialog openDialog = new OpenFileDialog
            {
                Multiselect = false,
                CheckFileExists = true,
                Title = Properties.Resources.TitleAuthenticationFileDialog
            };

            // The WinForms dialog is disposed when the block ends; the chosen path has already
            // been copied out by then.
            using (var dialog = openDialog)
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }

                authFile = dialog.FileName;
                // An OK result with an empty file name is treated like a cancel.
                if (string.IsNullOrEmpty(authFile))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ヘルプ表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RoutedEventHandler_ShowHelp(object sender, RoutedEventArgs e)
        {
            String configFilePath = _config.HelpFilePath;
            // With no help path configured, the click does nothing and shows no message.
            if (string.IsNullOrEmpty(configFilePath))
            {
                return;
            }
            // A relative path is resolved against the application root; Path.Combine returns an
            // absolute path unchanged.
            String helpFilePath = Path.Combine(_rootDirectory, configFilePath);
            if (!File.Exists(helpFilePath))
            {
                MessageBox.Show(Properties.Resources.MsgErrorHelpFileIsNotExists, Properties.Resources.TitleBarErrorMessage,
                               MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                // UseShellExecute lets the shell open the file with its associated application
                // instead of starting it as a program.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(helpFilePath) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.TitleBarErrorMessage, MessageBoxButton.OK);
            }

            return;
        }

        /// <summary>
        /// 閉じる時に、確認メッセージを表示する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // 編集画面以外ではメッセージを表示せず処理を行う。
            if (!String.Equals(frame.Content?.GetType().Name, "GeneratorEntry",
                               System.StringComparison.OrdinalIgnoreCase))
            {
                // The page type is matched by name, so any other page, or an empty frame whose
                // name is null, closes with no prompt.
                return;
            }

            // Cancel is the default button, so only an explicit OK lets the window close.
            var dialog = MessageBox.Show(Properties.Resources.MsgCloseDialog, Properties.Resources.TitleCloseDialog, MessageBoxButton.OKCancel,
                                        MessageBoxImage.Warning, MessageBoxResult.Cancel);
            if (dialog != MessageBoxResult.Cancel)
            {
                return;
            }

            e.Cancel = true;
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RoutedEventHandler_Close(object sender, RoutedEventArgs e)
        {
            // Takes the normal close path, so Closing handling applies here just as it does for
            // the title-bar button.
            this.Close();
        }
    }
}
