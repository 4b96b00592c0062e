#!/usr/bin/env bash
# Builds the site, makes its database from the schema when it is missing, and serves it at
# http://127.0.0.1:8080/ with fastcgi-mono-server4 behind nginx, until it is stopped.
set -e
cd "$(dirname "$0")"
site=$PWD/src
dotnet build "$site/Eldavan.csproj" -nologo -v quiet
[ -f "$site/App_Data/Eldavan.db" ] || sqlite3 "$site/App_Data/Eldavan.db" < "$site/App_Data/schema.sql"
trap 'kill $server $web 2>/dev/null' EXIT
trap exit INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 &
server=$!
nginx -p "$site/" -c "$PWD/nginx.conf" &
web=$!
wait
