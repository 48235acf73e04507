// 009 calls the library's helpers (logWrite, PSCrypt, PSDeCrypt, Base64Enc, XSStringArray2CSStringArray) as Logging.Functions: they are c.Functions (017).
global using Logging = c;
// The message box TextBoxEx lives in DocumentManagement.Controls; its callers are in the global namespace.
global using DocumentManagement.Controls;
