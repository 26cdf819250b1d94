#!/bin/bash
# Starts the program with its stand-ins (see README): the updates-site stand-in on port 8081,
# reached through http_proxy; the SMTP stand-in on port 8025, which the program's .exe.config is
# pointed at; and stubs/ first on PATH for the browser stand-in.
# The page it serves is run/updates-page.html: edit it while the program listens.
set -e
cd "$(dirname "$0")"
dotnet build src -nologo -v q
mkdir -p run
[ -f run/updates-page.html ] || cp stubs/updates-page.html run/updates-page.html
python3 stubs/updates-site.py 8081 run/updates-page.html &
/usr/bin/python3 stubs/smtp-server.py 8025 vecano.user@gmail.com app-password run/mailbox.txt &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
sed -i 's/host="smtp.gmail.com" port="587"/host="localhost" port="8025"/' \
    src/bin/Debug/net48/DCS_VersionUpdateNotifier.exe.config
PATH="$PWD/stubs:$PATH" http_proxy=http://127.0.0.1:8081 \
    mono src/bin/Debug/net48/DCS_VersionUpdateNotifier.exe
