/*
 * Writes the latest contact snapshot to an XML file through the base executor's hooks: SetData
 * stores a clone, PrepareDataForSave moves it into the saving slot, and UpdateData backs up and
 * replaces the file.
 */
using System;
using System.IO;
using SpeedDial.Model.Storage;
using MivaTroEnviromentConfig;

namespace SpeedDial.Model.ContactCallInf
{
	public class ContactInfSaveExecutor : AbstractThreadSaveExecutor
	{
		protected ContactSaveInf _newData;
		protected ContactSaveInf _currentSavingData;

		protected string fileName;
		public ContactInfSaveExecutor(string fileName)
		{
			lock (this)
			{
				this.fileName = fileName;
			}
		}

		public void SetData(ContactSaveInf saveInf)
		{
			lock (this)
			{
				// Cloning keeps later edits by the caller out of the stored snapshot.
				this._newData = (ContactSaveInf)saveInf.Clone();
			}
			this.OnChanged();
		}

		protected override void PrepareDataForSave()
		{
			lock (this)
			{
				this._currentSavingData = this._newData;
				// Clearing the pending slot lets a new SetData store data without touching the
				// snapshot being written.
				this._newData = null;
			}
		}

		protected override void UnPrepareSave()
		{
			lock (this)
			{
				this._currentSavingData = null;
			}
		}

		protected override void UpdateData()
		{
			// A missing original file is ignored; other backup failures are shown, but the save
			// still goes on.
			try
			{
				FileBacker.MakeBackFile(fileName);
			}
			catch (FileNotFoundException)
			{
			}
			catch (Exception ex)
			{
				DialogHelper.ShowDialogException(ex, SpeedDial.Properties.Resources.DebugId);
			}

			string tempFileName = FileBacker.GetSavingTempFileName(this.fileName);
			if (File.Exists(tempFileName))
			{
				File.Delete(tempFileName);
			}

			// Writing to a temp file first leaves the old file in place if this call throws.
			ContractInfXmlParser.SaveContractsInf(tempFileName, _currentSavingData.contactItemInfList, _currentSavingData.GenratorValue);

			if (File.Exists(this.fileName))
			{
				File.Delete(fileName);
			}
			File.Move(tempFileName, fileName);
		}
	}
}
