/*
 * Restores device parameters from a binary rollback file and reports the outcome through the
 * RollbackCompleted delegate; the file's location comes from the shared VerificationToolResult.
 * WriteBinaryFile appends name, length, bytes and type records to that file, and ReadBinaryFile
 * parses them back until the end of the stream. StartRollBackParameter is the entry point: it
 * checks for the file and builds a name-to-value dictionary that keeps the first record for each
 * name. It then writes the dictionary to the device, either directly after releasing write protect
 * or wrapped in entering and leaving service mode. The file is deleted only after a successful
 * write, and each branch of the callbacks ends in one RaiseRollbackCompleted call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.UI.WriteProtect;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// ParameterRollBackManager
    /// </summary>
    public class ParameterRollBackManager
    {
        /// <summary>
        /// Rollback completed handler.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> RollbackCompleted;

        /// <summary>
        /// Gets file path.
        /// </summary>
        /// <returns>file path</returns>
        public string FilePath
        {
            get
            {
                // Read from the shared result object on every access, so a path changed there
                // takes effect on the next file operation; every file method in this class goes
                // through this property.
                return VerificationToolResult.Instance.RollBackFilePath;
            }
        }

        /// <summary>
        /// Gets a Instance of ParameterRollBackManager.
        /// </summary>
        public static ParameterRollBackManager Instance
        {
            // Set once by the static constructor; with the private setter and private constructor
            // this stays the single instance, so RollbackCompleted subscribers are shared by all
            // callers.
            get;
            private set;
        }

        static ParameterRollBackManager()
        {
            Instance = new ParameterRollBackManager();
        }

        private string filePath = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterRollBackManager" /> class.
        /// </summary>
        private ParameterRollBackManager()
        {
        }


        /// <summary>
        /// Check whether the file exists.
        /// If the file path does not exist, create a new folder.
        /// If the file does not exist, return false, otherwise return true.
        /// </summary>
        /// <returns>The return value is whether the file exists.</returns>
        public bool IsRollbackFileExist()
        {
            // Stays false if anything in the try throws, including a failure to create the
            // directory, so an error looks the same as a missing file.
            bool ret = false;
            try
            {
                string directory = Path.GetDirectoryName(this.FilePath);
                if (!Directory.Exists(directory))
                {
                    // Creating the directory is a side effect of this check, so a later
                    // WriteBinaryFile append has a folder to create the file in.
                    Directory.CreateDirectory(directory);
                }

                if (File.Exists(this.FilePath))
                {
                    ret = true;
                }
            }
            catch
            {

            }

            return ret;
        }

        /// <summary>
        /// Obtain the last modification time of the rollback file
        /// </summary>
        /// <returns>the last modification time of the file</returns>
        public DateTime GetFileLastWriteTime()
        {
            // Only null is guarded; FileInfo does not require the file to exist, so call
            // IsRollbackFileExist first if the time must belong to a real file.
            if (this.FilePath != null)
            {
                FileInfo fileInfo = new FileInfo(this.FilePath);
                return fileInfo.LastWriteTime;
            }

            // Returned only when no path is set.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Writes the binary file.
        /// </summary>
        /// <param name="rollBackParemeter">The rollback parameter.</param>
        public void WriteBinaryFile(VerificationToolRollbackParameter rollBackParemeter)
        {
            // Any exception, such as a missing directory or a locked file, is swallowed, so the
            // caller gets no signal that the record was not saved.
            try
            {
                // Append mode creates the file if it is missing and otherwise adds after existing
                // records, so records from separate calls accumulate until Delete removes the
                // file.
                FileStream fileWriter = new FileStream(this.FilePath, FileMode.Append);
                BinaryWriter binWriter = new BinaryWriter(fileWriter);
                // Record layout: the name as a length-prefixed string, a 32-bit byte count, the
                // raw bytes, then the type, which ReadBinaryFile reads back as a 32-bit integer;
                // name "AB" with a 3-byte value takes 1+2, 4, 3 and 4 bytes, 14 in all.
                binWriter.Write(rollBackParemeter.ParameterName);
                // The count must equal the number of bytes written next, because the reader uses
                // it as the ReadBytes length to find where the type field starts.
                binWriter.Write(rollBackParemeter.Value.Count());
                binWriter.Write(rollBackParemeter.Value);
                binWriter.Write(rollBackParemeter.ValueType);
                binWriter.Flush();
                binWriter.Close();
                fileWriter.Close();
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Writes the binary file
        /// </summary>
        /// <param name="rollBackParemeters">rollbackObjectList</param>
        public void WriteBinaryFile(List<VerificationToolRollbackParameter> rollBackParemeters)
        {
            try
            {
                // After writing, the list is cleared under a lock, so the loop normally runs once;
                // it repeats only if the list holds items again when Count is rechecked, and an
                // exception skips the Clear, leaving the list's contents in place.
                while (rollBackParemeters.Count > 0)
                {                    
                    FileStream fileWriter = new FileStream(this.FilePath, FileMode.Append);
                    BinaryWriter binWriter = new BinaryWriter(fileWriter);

                    foreach (VerificationToolRollbackParameter parm in rollBackParemeters)
                    {
                        // Same layout as the single-record overload, one record per list item in
                        // list order.
                        binWriter.Write(parm.ParameterName);
                        binWriter.Write(parm.Value.Count());
                        binWriter.Write(parm.Value);
                        binWriter.Write(parm.ValueType);
                        binWriter.Flush();
                    }

                    binWriter.Close();
                    fileWriter.Close();
                    // The list passed in is emptied in place once its items are in the file.
                    lock (rollBackParemeters)
                    {
                        rollBackParemeters.Clear();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads from binary file.
        /// </summary>
        /// <returns>The rollback parameters, or null when the file is missing or unreadable.</returns>
        public List<VerificationToolRollbackParameter> ReadBinaryFile()
        {
            // Filled record by record; a file that exists but holds no bytes yields this empty
            // list, not null.
            List<VerificationToolRollbackParameter> rollBackParameterList = new List<VerificationToolRollbackParameter>();
            if (File.Exists(this.FilePath))
            {
                // Opening happens outside the try, so an exception from opening reaches the caller
                // instead of producing null.
                FileStream fileReader = new FileStream(this.FilePath, FileMode.Open);
                BinaryReader binReader = new BinaryReader(fileReader);

                try
                {
                    // The loop has no exit condition; it ends only when a read runs past the end
                    // of the stream or fails in another way.
                    while (true)
                    {
                        VerificationToolRollbackParameter rollbackParameter = new VerificationToolRollbackParameter();
                        rollbackParameter.ParameterName = binReader.ReadString();
                        int length = binReader.ReadInt32();
                        // ReadBytes returns fewer bytes instead of throwing when the file ends
                        // early; the next ReadInt32 then throws EndOfStreamException, so a
                        // truncated last record is dropped and earlier records are returned.
                        rollbackParameter.Value = binReader.ReadBytes(length);
                        rollbackParameter.ValueType = binReader.ReadInt32();
                        rollBackParameterList.Add(rollbackParameter);
                        rollbackParameter = null;
                    }
                }
                catch (EndOfStreamException)
                {
                    //Reach file end    
                }
                catch(Exception)
                {
                    //other exception
                    rollBackParameterList = null;
                }

                // Reached after either catch, so the file is closed whether parsing stopped at end
                // of stream or on another error.
                binReader.Close();
                fileReader.Close();
            }
            else
            {
                // A missing file and an unreadable one both give null;
                // RollBackParameterFromBinaryFile reports False for either.
                return null;
            }

            return rollBackParameterList;
        }

        /// <summary>
        /// delete ParameterRollBack File.
        /// </summary>
        private void Delete()
        {
            // Failures are swallowed; if deletion fails the file stays and its records are
            // replayed by the next StartRollBackParameter.
            try
            {
                //if the result file exists, delete the file
                if (File.Exists(this.FilePath))
                {
                    File.Delete(this.FilePath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raises the <see cref="RollbackCompleted" /> handler.
        /// </summary>
        /// <param name="result">The result.</param>
        private void RaiseRollbackCompleted(SequenceResultType result)
        {
            // The delegate is checked before invoking; with no subscriber the result is dropped.
            if (RollbackCompleted != null)
            {
                RollbackCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        /// <summary>
        /// RollBack ParameterFromBinary File
        /// </summary>
        private void RollBackParameterFromBinaryFile()
        {        
            List<VerificationToolRollbackParameter> roback = new List<VerificationToolRollbackParameter>();
            // Null means the file was missing or unreadable, and both end at the False report at
            // the bottom.
            roback = ReadBinaryFile();
            if (roback != null)
            {

                Dictionary<string, DataValue> dicParameters = new Dictionary<string, DataValue>();
                // actual valid parameter name list
                bool isServiceMode = false;
                // One service parameter anywhere in the file switches the whole batch to the
                // service-mode path.
                foreach (VerificationToolRollbackParameter parm in roback)
                {
                    // current session/database ServiceMode status
                    if (!isServiceMode && VerificationToolServiceParameter.ServiceParameters.Contains(parm.ParameterName))
                    {
                        isServiceMode = true;
                    }

                    // use first value when multiple occurrences occur
                    if (!dicParameters.ContainsKey(parm.ParameterName))
                    {
                        // Records are appended in write order, so the first occurrence is the
                        // earliest saved value; records A=1 then A=2 restore A to 1.
                        dicParameters.Add(parm.ParameterName, new BinaryByteArrayValue(parm.Value));
                    }
                }

                // An empty dictionary, from a file with no complete records, falls through to the
                // False report.
                if (dicParameters.Count > 0)
                {
                    // if service mode, enter service mode before writing.
                    if (isServiceMode)
                    {
                        // The service-mode chain raises its own completion, so the return keeps
                        // the direct write path below from also running.
                        this.EnterServiceModeOperation(dicParameters);
                        return;
                    }

                    WriteProtectOperation writeProtect = FunctionContext.Instance.WriteProtect;
                    // Write protect must be released before writing; Cancel or any other result
                    // that is not True is reported without writing, and the file is kept.
                    writeProtect.ReleaseWriteProtect(retWP =>
                    {
                        if (retWP.Result == SequenceResultType.True)
                        {
                            ReadWriteUtility.WriteParameter(dicParameters, (ret, error) =>
                            {
                                if (ret == true)
                                {
                                    // The file is removed only after a successful write, so a
                                    // failed or cancelled rollback can be retried from the same
                                    // file.
                                    Delete();
                                    this.RaiseRollbackCompleted(SequenceResultType.True);
                                }
                                else
                                {
                                    this.RaiseRollbackCompleted(SequenceResultType.False);
                                }
                            });
                        }
                        else if (retWP.Result == SequenceResultType.Cancel)
                        {
                            this.RaiseRollbackCompleted(SequenceResultType.Cancel);
                        }
                        else
                        {
                            this.RaiseRollbackCompleted(SequenceResultType.False);
                        }
                    });
                    // Completion is raised later from the callback, not here.
                    return;
                }
            }
            
            // Reached only when the file could not be read or held no records.
            this.RaiseRollbackCompleted(SequenceResultType.False);
        }

        /// <summary>
        /// Start RollBack Parameter
        /// </summary>
        public void StartRollBackParameter()
        {
            // This check also creates the rollback directory when it is missing.
            if (this.IsRollbackFileExist())
            {
                this.RollBackParameterFromBinaryFile();
            }
            else
            {
                // No file means nothing needs restoring, so the rollback counts as successful.
                this.RaiseRollbackCompleted(SequenceResultType.True);
            }
        }

        /// <summary>
        /// Writes the roll back parameter.
        /// </summary>
        /// <param name="dicParameters">The dic parameters.</param>
        private void WriteRollBackParameter(Dictionary<string, DataValue> dicParameters)
        {
            // Runs only after service mode was entered; every path here leaves service mode before
            // reporting.
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(retWP =>
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    ReadWriteUtility.WriteParameter(dicParameters, (ret, error) =>
                    {
                        if (ret == true)
                        {
                            Delete();
                            // The final True or False then comes from the result of leaving
                            // service mode.
                            this.LeaveServiceModeOperation();
                        }
                        else
                        {
                            // A failed write still leaves service mode, and the file is kept for a
                            // later attempt.
                            this.LeaveServiceModeAndReport(SequenceResultType.False);
                        }
                    });
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    this.LeaveServiceModeAndReport(SequenceResultType.Cancel);
                }
                else
                {
                    this.LeaveServiceModeAndReport(SequenceResultType.False);
                }
            });
        }

        /// <summary>
        /// Leaves service mode and then reports the given result.
        /// </summary>
        /// <param name="result">The result to report.</param>
        private void LeaveServiceModeAndReport(SequenceResultType result)
        {
            // The results of leaving are ignored; the given result is reported unchanged.
            ServiceModeOperationUtility.LeaveServiceMode((retWP, retWrite) =>
            {
                this.RaiseRollbackCompleted(result);
            });
        }

        /// <summary>
        /// Enter Service Mode Operation.
        /// </summary>
        private void EnterServiceModeOperation(Dictionary<string, DataValue> dicParameters)
        {
            // Entering gives two results, the write-protect outcome and whether the service-mode
            // write succeeded; both must hold before parameters are written.
            ServiceModeOperationUtility.EnterServiceMode((retWP, retWriteServiceModel) =>
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    if (retWriteServiceModel)
                    {
                        this.WriteRollBackParameter(dicParameters);
                    }
                    else
                    {
                        // Service mode is not left before reporting False on this path.
                        this.RaiseRollbackCompleted(SequenceResultType.False);
                    }
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    this.RaiseRollbackCompleted(SequenceResultType.Cancel);
                }
                else
                {
                    this.RaiseRollbackCompleted(SequenceResultType.False);
                }
            });
        }

        /// <summary>
        /// Leave Service Mode Operation.
        /// </summary>
        private void LeaveServiceModeOperation()
        {
            ServiceModeOperationUtility.LeaveServiceMode((retWP, retWrite) =>
            {
                // Reporting True needs both a True write-protect result and a successful write on
                // leaving; by then the parameters are written and the file deleted.
                if (retWP.Result == SequenceResultType.True)
                {
                    if (retWrite)
                    {
                        this.RaiseRollbackCompleted(SequenceResultType.True);
                    }
                    else
                    {
                        this.RaiseRollbackCompleted(SequenceResultType.False);
                    }
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    this.RaiseRollbackCompleted(SequenceResultType.Cancel);
                }
                else
                {
                    this.RaiseRollbackCompleted(SequenceResultType.False);
                }
            });
        }
    }
}
