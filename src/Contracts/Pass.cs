/*
 * Read-only holder for one generated pass: its model, file extension, file name and raw file
 * bytes, all fixed by the constructor.
 */
namespace Calrevel.PassManagement.Contracts
{
    public class Pass
    {
        readonly byte[] _fileContent;
        readonly string _fileExtention;
        readonly string _fileName;
        readonly string _passModel;

        /// <summary>
        /// When fileName is omitted it is "eticket".
        /// </summary>
        public Pass(string passModel, string fileExtention, byte[] fileContent, string fileName = "eticket")
        {
            _fileContent = fileContent;
            _passModel = passModel;
            _fileExtention = fileExtention;
            _fileName = fileName;
        }

        public string PassModel
        {
            get { return _passModel; }
        }

        public string FileExtention
        {
            get { return _fileExtention; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Returns the same array given to the constructor, not a copy, so a caller's changes to it
        /// show up in this pass.
        /// </summary>
        public byte[] GetPackage()
        {
            return _fileContent;
        }
    }
}
