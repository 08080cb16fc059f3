/* Stand-in for the Windows print spooler (winspool.Drv), which exists only on Windows.
   A printer is the file <name>.prn in the folder named by the environment variable IMPRESSORAS;
   each job's bytes are appended to it. No such printer when IMPRESSORAS is unset or the folder is missing. */
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>

typedef struct
{
    char *pDocName;
    char *pOutputFile;
    char *pDataType;
} DOCINFOA;

int OpenPrinterA(const char *nome, FILE **impressora, void *padrao)
{
    const char *pasta = getenv("IMPRESSORAS");
    struct stat info;
    char caminho[4096];

    *impressora = NULL;
    if (pasta == NULL || stat(pasta, &info) != 0 || !S_ISDIR(info.st_mode))
        return 0;

    snprintf(caminho, sizeof caminho, "%s/%s.prn", pasta, nome);
    *impressora = fopen(caminho, "ab");
    return *impressora != NULL;
}

int StartDocPrinterA(FILE *impressora, int nivel, DOCINFOA *documento)
{
    return impressora != NULL && documento != NULL;
}

int StartPagePrinter(FILE *impressora)
{
    return impressora != NULL;
}

int WritePrinter(FILE *impressora, const void *bytes, int quantidade, int *escritos)
{
    *escritos = (int)fwrite(bytes, 1, (size_t)quantidade, impressora);
    return *escritos == quantidade;
}

int EndPagePrinter(FILE *impressora)
{
    return fflush(impressora) == 0;
}

int EndDocPrinter(FILE *impressora)
{
    return fflush(impressora) == 0;
}

int ClosePrinter(FILE *impressora)
{
    return fclose(impressora) == 0;
}
