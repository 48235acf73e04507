// 009 calls the library's helpers (logWrite, PSCrypt, PSDeCrypt, Base64Enc, XSStringArray2CSStringArray) as Logging.Functions: they are c.Functions (017).
global using Logging = c;
