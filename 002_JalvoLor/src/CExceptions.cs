/*
 * Builds six HRESULT-style error codes, one per instance field, and hands each one out through its
 * own method. Each method returns the number to the caller and throws nothing.
 */
namespace JalvoLor
{
    public class CExceptions : IExceptions
    {
        private int EXTADDR_E_NOTFOUND                  = EXTADDR_E(0);
        private int EXTADDR_E_DBACCESS                  = EXTADDR_E(1);
        private int EXTADDR_E_ALREADYEXISTS             = EXTADDR_E(2);
        private int EXTADDR_E_REMOVAL_NOT_AUTHORIZED    = EXTADDR_E(3);
        private int EXTADDR_E_INDEX_BEYOND_DATABASELIMIT = EXTADDR_E(4);
        private int EXTADDR_E_CATEGORY_NOT_EXISTS       = EXTADDR_E(5);

        public CExceptions()
        {
        }
        private static int MAKE_HRESULT(int sev, int fac, int code) {
            // Puts severity in bit 31, facility from bit 16 up and code in the low bits. The final
            // int cast turns a set bit 31 into a negative value.
            return (int)(((uint)(sev<<31)) | ((uint)fac<<16) | ((uint)code));
        }
        private static int EXTADDR_E(int offset) {
            // Severity 1, facility 4, codes from 0xff00 up: offset 0 gives 0x8004FF00 and offset 5
            // gives 0x8004FF05.
            return MAKE_HRESULT(1, 4 , 0xff00+offset);
        }

     
        /*   
         * Dispatch for not found exception
         *  */
        public int throw_EXTADDR_E_NOTFOUND()
        {
            return EXTADDR_E_NOTFOUND;
        }
        /*   
         * Dispatch for database access exception
         *  */
        public int throw_EXTADDR_E_DBACCESS()
        {
            return EXTADDR_E_DBACCESS;
        }
        /*   
          * Dispatch for already exists exception
         *  */
        public int throw_EXTADDR_E_ALREADYEXISTS() {
            return EXTADDR_E_ALREADYEXISTS;
        }
        /*   
         * Dispatch for removal not authorized exception
         *  */
        public int throw_EXTADDR_E_REMOVAL_NOT_AUTHORIZED() {
            return EXTADDR_E_REMOVAL_NOT_AUTHORIZED;
        }
        /*   
         * Dispatch for index out of range exception
         *  */
        public int throw_EXTADDR_E_INDEX_BEYOND_DATABASELIMIT() {
            return EXTADDR_E_INDEX_BEYOND_DATABASELIMIT;
        }

        /*   
         *  Dispatch for category not exists exception
         *  */
        public int throw_EXTADDR_E_CATEGORY_NOT_EXISTS() {
            // Offset 5 is the highest code defined here.
            return EXTADDR_E_CATEGORY_NOT_EXISTS;
        }
    }
}
