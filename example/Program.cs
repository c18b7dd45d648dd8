/*
 * Logs the program folder, then each key and value read from the file given as the first argument.
 */
using SatinCommon;

SatinHelper.Init();
SatinHelper.WriteLog("Program folder: " + SatinHelper.getExecutablePath());
var reader = SatinHelper.openInputFile(args[0]);
if (reader == null)
    return;
for (var item = SatinHelper.getNextItem(reader); item[0] != "EOF"; item = SatinHelper.getNextItem(reader))
    SatinHelper.WriteLog(item[0] + " = " + item[1]);
