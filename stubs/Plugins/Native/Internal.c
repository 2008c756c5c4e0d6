/* Stands in for the game's native iOS plugin (the [DllImport("__Internal")] functions):
   each function prints its call with its arguments; those with a value return a plain one.
   C# bool returns are int here. */
#include <stdio.h>

void jumpPushGame(const char *language) {
    printf("__Internal: jumpPushGame(\"%s\")\n", language);
    fflush(stdout);
}

void pullPushGameInfo(void) {
    printf("__Internal: pullPushGameInfo()\n");
    fflush(stdout);
}

void getShowGameInfo(const char *language) {
    printf("__Internal: getShowGameInfo(\"%s\")\n", language);
    fflush(stdout);
}

int getParamOf(const char *key) {
    printf("__Internal: getParamOf(\"%s\")\n", key);
    fflush(stdout);
    return 1;
}

void getLanguage(void) {
    printf("__Internal: getLanguage()\n");
    fflush(stdout);
}

void DGSdkInit(void) {
    printf("__Internal: DGSdkInit()\n");
    fflush(stdout);
}

int isCanRate(void) {
    printf("__Internal: isCanRate()\n");
    fflush(stdout);
    return 1;
}

int rateWithTip(const char *message, const char *btnYes, const char *btnNO) {
    printf("__Internal: rateWithTip(\"%s\", \"%s\", \"%s\")\n", message, btnYes, btnNO);
    fflush(stdout);
    return 1;
}
