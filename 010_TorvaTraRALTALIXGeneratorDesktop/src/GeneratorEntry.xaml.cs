/*
 * Backs a WPF page that collects the inputs for a report generation run and shows its progress.
 * SetAuthenticationFileDisplayInfo fills the user details, the expiry, the notice text and the
 * design and export-type combos from an AuthenticationFileMng, and it enables the inputs only
 * while the expiry has not passed. Changing the source file, design or export type can regenerate
 * the output path through ChangeTextOutput. GetGeneratorParameter turns the current selections
 * into a GeneratorParameter, and Generate runs GeneratorCtl on a worker task with timeout and
 * cancel support. Progress, a ticking dot animation and the final outcome go into the TextProgress
 * document that BtnGenerate_Click sets up.
 */
using Microsoft.Win32;

using TorvaTra.RALTALIX.AuthenticationLib;
using TorvaTra.RALTALIX.Generator.Core;
using TorvaTra.RALTALIX.Generator.Core.Exceptions;
using TorvaTra.RALTALIX.Generator.Desktop.Extensions;
using TorvaTra.RALTALIX.Generator.Desktop.Properties;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;

using Path = System.IO.Path;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using ComboBox = System.Windows.Controls.ComboBox;
using Forms = System.Windows.Forms;


namespace TorvaTra.RALTALIX.Generator.Desktop
{
	/// <summary>
	/// GeneratorEntry.xaml の相互作用ロジック
	/// </summary>
	public partial class GeneratorEntry : Page
	{
		/// <summary>
		/// Keys under which the trimmed user name and organization are passed to the generator
		/// through AddFRParameter, and only when those values are non-empty.
		/// </summary>
		private const string FRParameterKeyUserName = "GlobalParam_UserName";
		private const string FRParameterKeyOrganization = "GlobalParam_Organization";
		/// <summary>
		/// Appended to the waiting line once per timer tick, so the line shows one to five " ."
		/// groups before it resets.
		/// </summary>
		private const string WaitRepeatString = " .";

		/// <summary>
		/// Fallback starting folder for the file dialogs, taken from the entry assembly's location,
		/// used whenever the current text gives no usable existing folder.
		/// </summary>
		private static readonly string SelectDlgDefaultDir = AssemblyMng.Entry.LocationDir;

		/// <summary>
		/// Source path captured on focus or before a dialog opens, so ChangeTextOutputByTextSource
		/// can skip regenerating the output path when the source has not actually changed.
		/// </summary>
		private string _oldSource;
		private string _designFolder;
		/// <summary>
		/// The first paragraph of the progress document receives the timestamped messages, and the
		/// Run in the second paragraph holds only the animated waiting dots, so the dots can be
		/// cleared without touching the log.
		/// </summary>
		private Paragraph _textProgressFirstBlock;
		private Run _textProgressLastInLine;
		private int _timerElapsedCount;
		private string _userName;
		private string _organization;

		/// <summary>
		/// Chains to the parameterless constructor first, so the XAML controls exist before
		/// SetControl writes labels and flags into them.
		/// </summary>
		public GeneratorEntry(GeneratorConfig config) : this()
		{
			SetControl(config);
		}


		// コントロールの自動入力・出力使用フラグ
		private bool _autoInputOutputFile = true;

		// コントロールへの特定名称付加使用フラグ
		private bool _addDesignNameToOutputFileName = true;


		public GeneratorEntry()
		{
			InitializeComponent();
			// Starts in the idle state, with Generate enabled and Cancel disabled.
			InitializeControl();
		}


		internal void SetControl(GeneratorConfig config)
		{
			// Each label is replaced only when the config supplies a non-empty value; otherwise
			// the XAML default text stays.
			if( !string.IsNullOrEmpty(config.DesignLabel) ) {
				LblDesign.Content = config.DesignLabel;
			}

			if( !string.IsNullOrEmpty(config.ReportTypeLabel) ) {
				LblExportType.Content = config.ReportTypeLabel;
			}

			SetOptionFile(config);

			// The help button is hidden when no help file path is configured.
			if( string.IsNullOrEmpty(config.HelpFilePath) ) {
				BtnHelp.Visibility = Visibility.Collapsed;
			}

			_autoInputOutputFile				= config.AutoInputOutputFile;
			_addDesignNameToOutputFileName	= config.AddDesignNameToOutputFileName;
		}

		/// <summary>
		/// A null manager returns at once and leaves every control, including the enabled state, as
		/// it was.
		/// </summary>
		internal void SetAuthenticationFileDisplayInfo(AuthenticationFileMng authenticationFileMng)
		{
			if( authenticationFileMng == null ) {
				return;
			}

			#region ユーザー情報
			///----------
			/// ユーザー情報
			/// userName
			/// 会社名
			/// ----------
			var userName	= authenticationFileMng.UserName?.Trim();
			var org			= authenticationFileMng.CompanyName?.Trim();

			// Empty or whitespace-only names count as missing because they were trimmed above.
			if( string.IsNullOrEmpty(org) ) {	// 会社名がなければ表示しない
				TextCompany.Visibility		= Visibility.Collapsed;
			} else {
				TextCompany.Text			= org;
			}

			if( string.IsNullOrEmpty(userName) ) {	// ユーザー名がなければ表示しない
				TextUserName.Visibility		= Visibility.Collapsed;

				// With neither a user name nor a company, the whole user-info toggle and its
				// expandable panel are hidden and disabled.
				if( string.IsNullOrEmpty(org) ) {
					// ユーザー名と会社名がなければ、
					// ユーザー情報ボタン、
					// ユーザー情報ボタンで展開するエリアを表示しない
					BtnUpdateAuthFile.IsEnabled		= false;
					BtnUpdateAuthFile.Visibility	= Visibility.Collapsed;
					PnlUserInfoContent.Visibility	= Visibility.Collapsed;
				}
			} else {
				// Replaces the full-width ideographic space with an ordinary space before the name
				// is formatted for display and stored for the generator.
				userName				= userName.Trim().Replace("　", " ");
				TextUserName.Text		= string.Format(Properties.Resources.FormatUserNameText, userName);
			}

			_userName			= userName;
			_organization		= org;
			//-------------------------------------------------------------------
			#endregion


			#region 利用期限
			///----------
			/// 利用期限
			/// ----------
			var expiration	= authenticationFileMng.Expiration;

			// An expiration on or after the last representable date is treated as unlimited, so
			// the expiry label and value are hidden.
			if( expiration >= DateTime.MaxValue.Date ) {
				LblExpiration.Visibility	= Visibility.Collapsed;
				TextExpiration.Visibility	= Visibility.Collapsed;
			} else {
				TextExpiration.Text		= expiration.ToLongDateString();
			}
			//-------------------------------------------------------------------
			#endregion


			#region お知らせ
			///----------
			/// お知らせ
			/// ----------
			var product	= authenticationFileMng.AboutOurProducts;
			// Starts from a cleared, hidden notice so that an empty message leaves nothing
			// visible.
			TextAboutOurProducts.Inlines.Clear();
			TextAboutOurProducts.Visibility	= Visibility.Collapsed;
			PnlAboutOurProducts.Visibility	= Visibility.Collapsed;
			var	msg		= product?.Message;

			if( !string.IsNullOrEmpty(msg) ) {

				PnlAboutOurProducts.Visibility	= Visibility.Visible;
				TextAboutOurProducts.Visibility	= Visibility.Visible;

				var hlinks	= product.HyperLinks;

				if( hlinks?.Any() == true ) {
					// Finds placeholders such as {0} in the message; each one is replaced by the
					// hyperlink whose Index equals the number.
					var ms	= Regex.Matches(msg, @"({\d+})", RegexOptions.IgnoreCase);

					if( ms.Count > 0 ) {
						var endIndex	= 0;
						var inlines		= TextAboutOurProducts.Inlines;

						foreach( Match m in ms ) {
							// Match positions refer to the original message, but msg is shortened
							// after each match, so the characters already consumed (endIndex) are
							// subtracted. For "See {0} now {1}." the first pass emits "See " and a
							// link, leaving " now {1}." with endIndex 7. The second match at 12
							// gives startIndex 5, emits " now " and the second link, and the final
							// "." is added after the loop.
							var startIndex	= m.Index - endIndex;
							var value		= m.Groups[1].Value;
							var index		= int.Parse(value.Trim('{', '}'), CultureInfo.CurrentCulture);
							var s			= msg.Substring(0, startIndex);

							inlines.Add(s);
							msg				= msg.Substring(s.Length + value.Length);

							var hlink		= hlinks.Where(o => o.Index == index).FirstOrDefault();

							// A placeholder with no matching hyperlink is dropped from the text
							// without any replacement.
							if( hlink != null ) {
								var h			= new Hyperlink();
								h.NavigateUri	= new Uri(hlink.Uri);
								h.RequestNavigate += Hyperlink_RequestNavigate;
								h.Inlines.Add(hlink.Message);
								inlines.Add(h);
							}

							endIndex		+= s.Length + value.Length;
						}
					}
				}

				// Adds whatever text follows the last placeholder; when there are no links or no
				// placeholders this is the whole message.
				if( msg.Length > 0 ) {
					TextAboutOurProducts.Inlines.Add(msg);
				}

			}
			//-------------------------------------------------------------------
			#endregion


			#region 帳票タイプ
			// 帳票タイプ
			///----------
			/// 帳票タイプ
			/// ----------
			var exportTypes	= authenticationFileMng.ExportTypes;

			SetComboReportType(exportTypes);
			//-------------------------------------------------------------------
			#endregion


			#region 帳票定義
			// 帳票定義
			///----------
			/// 帳票定義
			/// ----------
			_designFolder	= authenticationFileMng.GetDesignsFolder();
			var designs		= authenticationFileMng.GetDesigns();

			SetComboDesign(designs, _designFolder);
			//-------------------------------------------------------------------
			#endregion


			ActivateControls(!AuthenticationFileMng.IsExpired(expiration));
		}

		internal void SetComboDesign(IList<AvailableDesign> designs, string designFolder)
		{
			// A null or empty list leaves the combo untouched.
			if( designs == null || !designs.Any() ) {
				return;
			}

			if( !string.IsNullOrEmpty(designFolder) )
			{
				// Marks each design whose JSON definition exists in the designs folder as a
				// compare design or not, according to GeneratorCtl.IsCompare. A ".json" extension
				// is appended when the file name lacks one, so "Invoice" is looked up as
				// "Invoice.json".
				foreach( var d in designs ) {
					var fileName = d?.FileName;

					if( !string.IsNullOrEmpty(fileName) ) {
						if( !fileName.EndsWith(".json", StringComparison.OrdinalIgnoreCase) ) {
							fileName	= fileName + ".json";
						}

						var fullPath	= Path.Combine(designFolder, fileName);

						if( File.Exists(fullPath) ) {
							d.IsCompare	= GeneratorCtl.IsCompare(fullPath);
						}
					}
				}
			}

			// Only designs flagged Visible are offered, ordered by Order. The first one is
			// selected, and the first DefaultSelect design then replaces it when there is one.
			var useDesigns	= designs.Where(o => o.Visible == true);

			if( useDesigns == null ) {
				return;
			}

			ComboDesign.ItemsSource		= useDesigns.OrderBy(o => o.Order);
			ComboDesign.SelectedIndex	= 0;

			var defaultDesign			= ComboDesign.Items.OfType<AvailableDesign>().Where(o => o.DefaultSelect == true).FirstOrDefault();

			if( defaultDesign == null ) {
				return;
			}

			ComboDesign.SelectedIndex	= ComboDesign.Items.IndexOf(defaultDesign);
		}

		/// <summary>
		/// Assumes a design and an export type are selected and that the designs folder was set.
		/// Design file, report type and output path are passed as "-key value" argument pairs, as
		/// on a command line, and the remaining settings are assigned to properties.
		/// </summary>
		internal GeneratorParameter GetGeneratorParameter()
		{
			// 帳票定義ファイル名
			var design	= (AvailableDesign)ComboDesign.SelectedItem;
			var defPath	= Path.Combine(_designFolder, design.FileName);

			// 出力タイプ
			var reportType	= (ExportType)ComboExportType.SelectedItem;

			// パラメータクラス
			var param	= new GeneratorParameter(new string[] {
										"-" + GeneratorParameter.GeneratorParamDesignFile.Item2,	defPath,
										"-" + GeneratorParameter.GeneratorParamReportType.Item2,	reportType.ID,
										"-" + GeneratorParameter.GeneratorParamOut.Item2,			TextOutput.Text,
					});

			// パラメータクラスへの帳票ファイル名を設定する。
			param.ZipFile			= TextSource.Text;
			param.OptionFile		= TextOption.Text;
			param.DesignDisplayName	= design.DisplayName;
			param.ExportTypeExtension = reportType.Extension;

			// The base file is sent only for compare designs; for other designs it is null even if
			// the base text box holds a value.
			var isCompare			= design?.IsCompare == true;

			param.BaseFile			= isCompare ? TextBase.Text : null;
			param.IsCompare			= isCompare;

			if( !string.IsNullOrEmpty(_userName) ) {
				param.AddFRParameter(FRParameterKeyUserName, _userName);
			}

			if( !string.IsNullOrEmpty(_organization) ) {
				param.AddFRParameter(FRParameterKeyOrganization, _organization);
			}

			return param;
		}

		/// <summary>
		/// Uses the same selection rule as the design combo: the lowest Order is selected first,
		/// then the first entry flagged Default is selected if one exists.
		/// </summary>
		private void SetComboReportType(IList<ExportType> exportTypes)
		{
			if( exportTypes == null || !exportTypes.Any() ) {
				return;
			}

			ComboExportType.ItemsSource			= exportTypes.OrderBy(o => o.Order);
			ComboExportType.SelectedIndex		= 0;

			var defaultType						= ComboExportType.Items.OfType<ExportType>().Where(o => o.Default == true).FirstOrDefault();

			if( defaultType == null ) {
				return;
			}

			ComboExportType.SelectedIndex		= ComboExportType.Items.IndexOf(defaultType);
		}

		private void SetOptionFile(GeneratorConfig config)
		{
			// The panel is made visible first, so that a config with the option file enabled
			// always shows it, and it is collapsed again when disabled.
			PnlOptionFile.Visibility = Visibility.Visible;
			if( !config.EnableOptionFile ) {
				PnlOptionFile.Visibility = Visibility.Collapsed;
				return;
			}

			if( string.IsNullOrEmpty(config.OptionFileLabel) ) {
				return;
			}

			LblOptionFile.Content = config.OptionFileLabel;
		}


		/// <summary>
		/// [Click] 変換ボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnGenerate_Click(object sender, RoutedEventArgs e)
		{
			// Switches the buttons to the running state and rebuilds the progress document into a
			// log paragraph and a separate waiting-dots paragraph that AppendTextProgress and
			// Timer_Elapsed write to.
			SetControlOnExecuting();
			TextProgress.Document.Blocks.Clear();
			_textProgressFirstBlock				= new Paragraph() {
				LineHeight	= 1
			};
			TextProgress.Document.Blocks.Add(_textProgressFirstBlock);
			var secondBlock						= new Paragraph() {
				LineHeight	= 1
			};
			TextProgress.Document.Blocks.Add(secondBlock);
			_textProgressLastInLine				= new Run();
			secondBlock.Inlines.Add(_textProgressLastInLine);

			// Each path box is normalised through the Optimize extension before it is used.
			TextSource.Optimize();
			TextOption.Optimize();
			TextOutput.Optimize();
			TextBase.Optimize();

			// An empty output path is always filled in here, because enable is passed as true even
			// when automatic input is switched off.
			if( string.IsNullOrEmpty(TextOutput.Text) ) {
				ChangeTextOutput(TextSource.Text, (ExportType)ComboExportType.SelectedItem, (AvailableDesign)ComboDesign.SelectedItem, true);
			}
		}

		internal async Task Generate(GeneratorParameter param, GeneratorConfig config)
		{
			/// 帳票作成時間
			var timeout		= -1;

			try {
				if( config.Timeout > 0 ) {
					timeout		= config.Timeout;
				}

				// The one-second timer drives the waiting-dots animation while generation runs; it
				// is stopped and unhooked in the inner finally.
				using( var timer			= new System.Timers.Timer(1000) { Enabled = false, AutoReset = true, }) {
					// キャンセルトークン
					using( var ctokenSource		= new CancellationTokenSource() ) {
						timer.Elapsed			+= Timer_Elapsed;
						timer.Start();


						// キャンセルトークン
						var ctoken					= ctokenSource.Token;
						// Attached to the Cancel button only for the duration of this run; it
						// cancels the token, and BtnCancel_Click separately disables the button.
						var cancelEvent				= new RoutedEventHandler((sender, e) =>
						{
							ctokenSource.Cancel();
						});
						// Pauses the dot animation while a progress message is written, so no tick
						// lands between clearing the dots and adding the message.
						EventHandler<ProgressEventArgs> ProgressEventAppendText = (sender, args) =>
						{
							timer.Stop();
							AppendTextProgress(args.Status, args.Message);
							timer.Start();
						};

						BtnCancel.Click	+= cancelEvent;

						try {
							using( var generator		= new GeneratorCtl(param, config) ) {

								var task					= Task.Run(async () => {
									generator.ProgressEventHandler += ProgressEventAppendText;
									await generator.GenerateAsync(ctoken);
								});

								// Races generation against the timeout delay, which shares the
								// cancel token. A user cancel also ends the delay early.
								// ConfigureAwait(false) lets the rest run off the UI thread, which
								// is why every UI update below goes through Dispatcher.Invoke.
								var firstFinished			= await Task.WhenAny(task, Task.Delay(timeout, ctoken)).ConfigureAwait(false);

								// When the delay wins, a user cancel only reports "being
								// canceled", while a real timeout cancels the token itself. The
								// code then blocks until the generator has stopped.
								if( task != firstFinished ) {
									var mes				= Properties.Resources.MsgInfoBeginCancelForTimeout;

									if( ctoken.IsCancellationRequested ) {
										mes				= Properties.Resources.MsgInfoBeingCanceled;
									} else {
										ctokenSource.Cancel();
									}
									AppendTextProgress(ProgressStatus.Info, mes);
									task.Wait();
								}

								// 致命的なエラーがあるかチェック
								if( task.Exception != null ) {
									foreach( var ex in task.Exception.InnerExceptions ) {
										if( !(ex is OperationCanceledException) ) {
											throw ex;
										}
									}
								}
							}
						} catch( AggregateException ex ) {
							// Unwraps the AggregateException raised by Wait so that cancellation
							// and generator exceptions reach their specific catch clauses.
							throw ex.InnerException ?? ex;
						} finally {
							timer.Stop();
							timer.Elapsed	-= Timer_Elapsed;
							BtnCancel.Click	-= cancelEvent;
						}
					}
				}
			} catch( OperationCanceledException ) {
				AppendTextProgress(ProgressStatus.Success, Properties.Resources.MsgProgressCanceled);
				return;
			} catch(Exception ex)
				when(
					ex is GeneratorConfigException||
					ex is OfficeOptionException||
					ex is GeneratorDecompressException||
					ex is GeneratorDecryptException||
					ex is GeneratorDesignerException||
					ex is GeneratorParameterException||
					ex is GeneratorReportException||
					ex is GeneratorTimeoutException||
					ex is GeneratorUnexpectedException
				)
			{
				AppendTextProgress(ProgressStatus.Fail, ex.Message);
				return;
			} catch( Exception ex ) {
				string mess	= Properties.Resources.MsgErrorUnexpected + "\r\n" + ex.Message;
				AppendTextProgress(ProgressStatus.Fail, mess);
				return;
			} finally {
				// Always clears the dots and restores the idle button state on the UI thread,
				// whatever the outcome.
				Dispatcher.Invoke(() =>
				{
					_textProgressLastInLine.Text		= string.Empty;
					InitializeControl();
				});
			}
		}

		/// <summary>
		/// [Click] キャンセル
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
			// Runs alongside the temporary cancelEvent handler and disables the button so the
			// cancel cannot be repeated.
			BtnCancel.IsEnabled	= false;
		}

		/// <summary>
		/// [Click] 帳票定義ファイル
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnSourceFileDialog_Click(object sender, RoutedEventArgs e)
		{
			// The old value is captured before the dialog so the output path is rebuilt only when
			// the chosen file differs.
			SaveOldTextSource();
			ShowSelectFileDialog(sender, false, true);
			ChangeTextOutputByTextSource();
		}

		/// <summary>
		/// [Click] オプションファイル
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnOptionFileDialog_Click(object sender, RoutedEventArgs e)
		{
			ShowSelectFileDialog(sender, false, true);
		}

		/// <summary>
		/// [GotFocus] 帳票定義ファイル名
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextSource_GotFocus(object sender, RoutedEventArgs e)
		{
			SaveOldTextSource();
		}

		/// <summary>
		/// [LostFocus] 帳票定義ファイル名
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextSource_LostFocus(object sender, RoutedEventArgs e)
		{
			ChangeTextOutputByTextSource();
		}

		/// <summary>
		/// [Click] 出力先フォルダ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnOutputFolderDialog_Click(object sender, RoutedEventArgs e)
		{
			// File existence is not checked here, so the user can type a new output file name.
			ShowSelectFileDialog(sender, false, false);
		}

		/// <summary>
		/// [Elapsed] 経過イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void Timer_Elapsed(object sender, EventArgs args)
		{
			Dispatcher.Invoke(new Action(() =>
			{
				// After five ticks the dots are cleared, so the count cycles 1 to 5 dots: ticks 0
				// to 4 append, and the sixth tick clears and starts again.
				if( _timerElapsedCount > 4 ) {
					_textProgressLastInLine.Text	= string.Empty;
					_timerElapsedCount				= 0;
				}
				_textProgressLastInLine.Text		+= WaitRepeatString;
				TextProgress.ScrollToEnd();
				_timerElapsedCount++;
			}));
		}

		/// <summary>
		/// 変更前の帳票ファイル名を保管
		/// </summary>
		private void SaveOldTextSource()
		{
			// With automatic input off, the old value is not tracked, since ChangeTextOutput would
			// ignore the change anyway.
			if( !_autoInputOutputFile ) {
				return;
			}

			_oldSource	= TextSource.Text;
		}

		/// <summary>
		/// コントロールの使用状態を制御。
		/// </summary>
		/// <param name="enabled"></param>
		private void ActivateControls(bool enabled)
		{
			PnlInputSourceFile.IsEnabled	= enabled;
			PnlOptionFile.IsEnabled			= enabled;
			PnlInputDesign.IsEnabled		= enabled;
			PnlInputExportType.IsEnabled	= enabled;
			PnlInputOutputPath.IsEnabled	= enabled;
			BtnGenerate.IsEnabled			= enabled;
		}

		/// <summary>
		/// 出力先ファイルのコントロールの値を更新処理
		/// </summary>
		private void ChangeTextOutputByTextSource()
		{
			// A case-insensitive match with the remembered source skips regeneration, so
			// "C:\A.zip" and "c:\a.zip" count as the same. When nothing was remembered, the output
			// path is always regenerated.
			if( !string.IsNullOrEmpty(_oldSource) && string.Equals(_oldSource, TextSource.Text, StringComparison.OrdinalIgnoreCase) ) {
				return;
			}

			ChangeTextOutput(TextSource.Text, (ExportType)ComboExportType.SelectedItem, (AvailableDesign)ComboDesign.SelectedItem, _autoInputOutputFile);
		}

		/// <summary>
		/// 出力先ファイルのコントロールの値を更新処理
		/// </summary>
		private void ChangeTextOutput(string source, ExportType reportType, AvailableDesign design, bool enable)
		{
			// Nothing changes when automatic input is disabled or when the source, export type or
			// design is missing.
			if( !enable ) {
				return;
			}

			if( string.IsNullOrEmpty(source) || reportType == null || design == null ) {
				return;
			}

			try {
				var ext			= reportType.Extension;
				string appendFileName = null;
				// The design's display name goes into the default file name only when that option
				// is on; otherwise null is passed.
				if( _addDesignNameToOutputFileName ) {
					appendFileName = design.DisplayName;
				}

				TextOutput.Text	= GeneratorCtl.GetDefaultOutputFileName(source, ext, appendFileName);
			}
			catch( PathTooLongException ) {
				MessageBox.Show(Properties.Resources.MsgErrorFailedAutoInput, Properties.Resources.TitleBarErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			catch( Exception ex ) {
				MessageBox.Show(Properties.Resources.MsgErrorUnexpected + "\r\n" + ex.Message, Properties.Resources.TitleBarErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
				throw;
			}
		}

		/// <summary>
		/// ファイル選択ダイアログの表示設定。Tag に入力先のコントロールを設定する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="multiselect"></param>
		/// <param name="checkFileExists"></param>
		private void ShowSelectFileDialog(object sender, bool multiselect, bool checkFileExists)
		{
			// Each dialog button carries its target TextBox in Tag; the exact type comparison
			// skips any tag that is not exactly a TextBox.
			var tag			= ((Button)sender).Tag;

			if( tag.GetType() != typeof(TextBox) ) {
				return;
			}

			var text			= (TextBox)tag;

			if( text == null ) {
				return;
			}

			var path			= text.Text;
			var defDir			= string.Empty;

			// With an empty text box the initial directory stays an empty string, which leaves the
			// starting folder to the dialog.
			if( !string.IsNullOrEmpty(path) ) {
				defDir			= GetDefaultDirFileDlg(path);
			}

			using( var dlg		= new Forms.OpenFileDialog() {
										InitialDirectory	= defDir,
										Multiselect			= multiselect,
										CheckFileExists		= checkFileExists,
										CheckPathExists		= true,
			}) {
				var result = dlg.ShowDialog();
				if( result != Forms.DialogResult.OK ) {
					return;
				}

				// Only an OK result writes the chosen path back into the tagged text box.
				text.Text		= dlg.FileName;
			}
		}

		/// <summary>
		/// 画面遷移前のパスから規定のパスを返す。
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private static string GetDefaultDirFileDlg(string path)
		{
			if( string.IsNullOrEmpty(path) ) {
				return SelectDlgDefaultDir;
			}

			try {
				// Uses the parent folder of the current path, for example "C:\work" for
				// "C:\work\a.zip", provided that folder exists; any failure falls back to the
				// default directory.
				return GetDefaultDirFolderDlg(Directory.GetParent(path).FullName);
			}
			catch {
				return SelectDlgDefaultDir;
			}
		}

		/// <summary>
		/// 画面遷移前のパスから規定のパスを返す。
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private static string GetDefaultDirFolderDlg(string path)
		{
			var defDir		= path;

			if( string.IsNullOrEmpty(defDir) ) {
				return SelectDlgDefaultDir;
			}

			try {
				// Resolves relative paths and rejects folders that do not exist, falling back to
				// the entry assembly's folder in those cases and whenever an exception occurs.
				defDir		= Path.GetFullPath(defDir);
				if( defDir == null || !Directory.Exists(defDir) ) {
					return SelectDlgDefaultDir;
				}
			}
			catch {
				return SelectDlgDefaultDir;
			}

			return defDir;
		}

		/// <summary>
		/// 実行中の状態にコントロールセットする
		/// </summary>
		private void SetControlOnExecuting()
		{
			BtnCancel.IsEnabled		= true;
			BtnGenerate.IsEnabled	= false;
		}

		/// <summary>
		/// 初期状態にコントロールセットする
		/// </summary>
		private void InitializeControl()
		{
			BtnCancel.IsEnabled		= false;
			BtnGenerate.IsEnabled	= true;
		}

		/// <summary>
		/// 進捗表示エリアにテキストを追加する。
		/// </summary>
		/// <param name="msg"></param>
		private void AppendTextProgress(ProgressStatus status, string msg)
		{
			// Marshals to the UI thread because Generate calls it from worker threads. Each entry
			// clears the waiting dots, starts on a new line after the first entry, and begins with
			// a millisecond timestamp.
			Dispatcher.Invoke(new Action(() =>
			{
				_textProgressLastInLine.Text = string.Empty;

				var brush = Brushes.Black;
				// Only Info messages are black; Success and Fail messages, including the cancel
				// notice, are drawn in red.
				if( status != ProgressStatus.Info) {
					brush = Brushes.Red;
				}

				// CRLF, CR and LF all split lines. A null message becomes a single empty line so
				// that the timestamp still gets text after it.
				var lines = msg?.Replace("\r\n", "\n").Split('\r', '\n');
				if( lines == null || !lines.Any() ) {
					lines = new string[] { string.Empty };
				}

				// 時間
				var inlines = _textProgressFirstBlock.Inlines;
				if( inlines.Any() ) {
					inlines.Add(new Run("\r\n"));
				}
				var time = new Run(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff  ", CultureInfo.CurrentCulture)) { Foreground = Brushes.Black };
				inlines.Add(time);

				// メッセージ
				AppendLn(lines[0], brush, inlines);

				if( lines.Length <= 1 ) {
					return;
				}

				foreach( var line in lines.Skip(1) ) {
					// Continuation lines start with a line break and are indented by nine spaces
					// (an 8-wide empty field plus a space) so they sit under the message text.
					var lineMsg = string.Format(CultureInfo.CurrentCulture, "\r\n{0, -8} {1}", string.Empty, line);
					AppendLn(lineMsg, brush, inlines);
				}

			}));
		}

		/// <summary>
		/// 進捗表示エリアにテキストを追加する。
		/// </summary>
		/// <param name="msg"></param>
		private void AppendLn(string addMsg, Brush brush, InlineCollection inlines)
		{
			var msg = new Run(addMsg);
			msg.Foreground = brush;
			inlines.Add(msg);

			// Scrolls after every run so the newest text stays visible.
			TextProgress.ScrollToEnd();
		}

		private void RbtModeNormal_Checked(object sender, RoutedEventArgs e)
		{
			// Only the button caption changes with the mode.
			BtnGenerate.Content = Properties.Resources.BtnGenerate;
		}

		private void RbtModeDesign_Checked(object sender, RoutedEventArgs e)
		{
			BtnGenerate.Content = Properties.Resources.BtnGenerateDesigner;
		}

		/// <summary>
		/// [SelectionChanged] 帳票定義
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComboDesign_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var designCombo	= (ComboBox)sender;

			if( designCombo == null ) {
				return;
			}

			var design			= (AvailableDesign)designCombo.SelectedItem;

			if( design == null ) {
				return;
			}

			// The base-file input is shown only for compare designs, which matches
			// GetGeneratorParameter sending a base file only in that case.
			if( design.IsCompare == true ) {
				PnlInputBaseFile.Visibility		= Visibility.Visible;
			} else {
				PnlInputBaseFile.Visibility		= Visibility.Collapsed;
			}

			// Switching the design regenerates the output name, because the design's display name
			// can be part of it.
			ChangeTextOutput(TextSource.Text, (ExportType)ComboExportType.SelectedItem, design, _autoInputOutputFile);
		}

		/// <summary>
		/// [SelectionChanged] 出力種類
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComboExportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var reportCombo = (ComboBox)sender;

			if( reportCombo == null ) {
				return;
			}

			// The export type provides the output extension, so a new selection rebuilds the
			// output path.
			ChangeTextOutput(TextSource.Text, (ExportType)reportCombo.SelectedItem, (AvailableDesign)ComboDesign.SelectedItem, _autoInputOutputFile);
		}

		/// <summary>
		/// [RequestNavigate] リンク
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			if( !(sender is Hyperlink) ) {
				return;
			}

			var uri		= ((Hyperlink)sender).NavigateUri?.ToString();

			if( string.IsNullOrEmpty(uri) ) {
				return;
			}

			// Opens the link through the shell's default handler and marks the event handled so
			// the page does not navigate itself.
			Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
			e.Handled	= true;
		}


		/// <summary>
		/// [Click] 比較対象ファイル
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnBaseFileDialog_Click(object sender, RoutedEventArgs e)
		{
			ShowSelectFileDialog(sender, false, true);
		}

		private void TextBase_GotFocus(object sender, RoutedEventArgs e)
		{
		}

		private void TextBase_LostFocus(object sender, RoutedEventArgs e)
		{
		}
	}
}
