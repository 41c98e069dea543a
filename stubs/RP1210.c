/*
 * Stand-in for an RP1210 J1708 vehicle adapter (no adapter can be had here).
 * Built into libRP1210.so, which DllImport("RP1210") loads under Mono.
 * Its bus is two text files of decimal bytes, one message a line:
 *   RP1210_BUS_IN  (default j1708_in.txt):  lines appended here are read as received messages
 *   RP1210_BUS_OUT (default j1708_out.txt): each message sent is appended here
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/time.h>

#define ERR_INVALID_CLIENT_ID 129
#define ERR_INVALID_PROTOCOL 136
#define ERR_MESSAGE_TOO_LONG 141
#define ERR_HARDWARE_NOT_RESPONDING 142

static FILE *bus_in, *bus_out;
static long read_pos;
static short client_id, last_client_id;

static const char *bus_path(const char *var, const char *fallback)
{
    const char *path = getenv(var);
    return path && *path ? path : fallback;
}

static void close_bus(void)
{
    if (bus_in) fclose(bus_in);
    if (bus_out) fclose(bus_out);
    bus_in = bus_out = NULL;
    client_id = 0;
}

short RP1210_ClientConnect(void *hwnd, short device, const char *protocol, int tx_size, int rx_size, short packetizing)
{
    if (strcmp(protocol, "J1708") != 0)
        return ERR_INVALID_PROTOCOL;
    close_bus();
    bus_in = fopen(bus_path("RP1210_BUS_IN", "j1708_in.txt"), "a+");
    bus_out = fopen(bus_path("RP1210_BUS_OUT", "j1708_out.txt"), "a");
    if (!bus_in || !bus_out) {
        close_bus();
        return ERR_HARDWARE_NOT_RESPONDING;
    }
    fseek(bus_in, 0, SEEK_END);
    read_pos = ftell(bus_in);
    client_id = ++last_client_id;
    return client_id;
}

short RP1210_ClientDisconnect(short id)
{
    if (id != client_id || id == 0)
        return ERR_INVALID_CLIENT_ID;
    close_bus();
    return 0;
}

/* Returns the next complete input line as 4 timestamp bytes (ms, big-endian) and its bytes. */
short RP1210_ReadMessage(short id, unsigned char *msg, short size, short block)
{
    char line[1024], *p, *end;
    struct timeval tv;
    unsigned long ms;
    short n = 4;

    if (id != client_id || id == 0)
        return -ERR_INVALID_CLIENT_ID;
    fseek(bus_in, read_pos, SEEK_SET);
    if (!fgets(line, sizeof line, bus_in) || !strchr(line, '\n'))
        return 0;
    read_pos = ftell(bus_in);
    gettimeofday(&tv, NULL);
    ms = tv.tv_sec * 1000UL + tv.tv_usec / 1000;
    msg[0] = ms >> 24; msg[1] = ms >> 16; msg[2] = ms >> 8; msg[3] = ms;
    for (p = line; n < size; p = end) {
        long b = strtol(p, &end, 10);
        if (end == p)
            break;
        msg[n++] = (unsigned char)b;
    }
    return n;
}

short RP1210_SendMessage(short id, const unsigned char *msg, short size, short notify, short block)
{
    short i;

    if (id != client_id || id == 0)
        return ERR_INVALID_CLIENT_ID;
    if (size > 21)
        return ERR_MESSAGE_TOO_LONG;
    for (i = 0; i < size; i++)
        if (fprintf(bus_out, i ? " %u" : "%u", msg[i]) < 0)
            return ERR_HARDWARE_NOT_RESPONDING;
    if (fputc('\n', bus_out) == EOF || fflush(bus_out) != 0)
        return ERR_HARDWARE_NOT_RESPONDING;
    return 0;
}

short RP1210_GetErrorMsg(short code, char *description)
{
    const char *name;

    switch (code) {
    case ERR_INVALID_CLIENT_ID: name = "ERR_INVALID_CLIENT_ID"; break;
    case ERR_INVALID_PROTOCOL: name = "ERR_INVALID_PROTOCOL"; break;
    case ERR_MESSAGE_TOO_LONG: name = "ERR_MESSAGE_TOO_LONG"; break;
    case ERR_HARDWARE_NOT_RESPONDING: name = "ERR_HARDWARE_NOT_RESPONDING"; break;
    default: return 1;
    }
    strncpy(description, name, 79);
    description[79] = '\0';
    return 0;
}
